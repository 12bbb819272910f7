/*
 * Closes the generic ObjectPool over UIFloatyText so it can be used as a component.
 */
using UnityEngine;

public class UIFloatyTextPool : ObjectPool<UIFloatyText> 
{

}
