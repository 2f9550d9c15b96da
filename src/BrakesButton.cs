/*
 * Declares a MonoBehaviour with no members, so adding it brings no behaviour of its own.
 */
using UnityEngine;

public class BrakesButton : MonoBehaviour
{
}
