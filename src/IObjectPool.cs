/// <summary>
/// A pool that takes an object back through its PoolBinding.
/// </summary>
public interface IObjectPool
{
	void Put(PoolBinding binding);
}
