/*
 * Declares an empty component whose attribute makes Unity keep a Camera on the same GameObject.
 */
using Assets.Scripts.Database;
using Assets.Scripts.Database.DynamicData;
using UnityEngine;

[RequireComponent(typeof(Camera))]
public class CameraBoundsDisplay : MonoBehaviour
{
}
