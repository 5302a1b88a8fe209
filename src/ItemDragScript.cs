using UnityEngine;

/// <summary>
/// The tool's drag component; the mini-games only switch it on and off.
/// </summary>
public class ItemDragScript : MonoBehaviour
{
}
