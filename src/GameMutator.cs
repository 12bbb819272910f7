/*
 * Base for switchable game modes; Activate and Deactivate do nothing by default.
 */
using UnityEngine;

public abstract class GameMutator : MonoBehaviour {

    public string id;

    public virtual void Activate() { }

    public virtual void Deactivate() { }
}
