/*
 * Attachable MarkerAbstractBehaviour subclass that adds no members to the base.
 */
using UnityEngine;

public class MarkerBehaviour :  MarkerAbstractBehaviour 
{
}
