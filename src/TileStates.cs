/*
 * Enum of three tile states: notInUse, Hidden and Revealed.
 */
using UnityEngine;
public enum TileStates { notInUse, Hidden, Revealed}
