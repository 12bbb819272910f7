/// <summary>
/// Something that can be switched into or out of being attracted.
/// </summary>
public interface IAttractable
{
	void Attract(bool attract);
}
