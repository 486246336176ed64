// Stand-in for the engine's standard-asset MouseLook, used only in the editor (Application.isEditor is false here): the
// scripts only switch it on and off.
using UnityEngine;

public class MouseLook : MonoBehaviour
{
}
