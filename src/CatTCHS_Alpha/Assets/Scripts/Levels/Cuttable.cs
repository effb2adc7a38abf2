/*
 * Marks an object as cuttable and records whether it has been cut.
 */
using UnityEngine;

public class Cuttable : MonoBehaviour
{
    public bool isCut = false;
}
