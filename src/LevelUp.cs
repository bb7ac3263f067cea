/*
 * Level-up panel. GameManager keeps it in panelLevelUp and hides the panel's object at start; the
 * component has no behaviour of its own.
 */
using UnityEngine;

public class LevelUp : MonoBehaviour
{
}
