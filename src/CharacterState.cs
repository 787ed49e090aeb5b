/*
 * Lists character phases, each pinned to an explicit integer value.
 */
using UnityEngine;

public enum CharacterState
{
	Normal = 0,
	Jumping = 1,
	Falling = 2,
	Landing = 3,
	Dying = 4,
}
