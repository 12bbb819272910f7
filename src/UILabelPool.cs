/*
 * Closes the generic ObjectPool over UILabel so it can be used as a component.
 */
using UnityEngine;
using UnityEngine.UI;

public class UILabelPool : ObjectPool<UILabel>
{
}
