/*
 * Obstacle subtype that uses the inherited trigger handling without changes.
 */
using UnityEngine;

public class Oke : Obstacle
{
}
