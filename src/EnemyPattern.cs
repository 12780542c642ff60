/*
 * Describes a path as a spawn point plus either per-step times or waypoints with matching angles.
 * numberOfPositions is the length of whichever array was given, and that array is kept by
 * reference.
 */
using UnityEngine;

public class EnemyPattern {

	public int[] moveTime;
	public Vector3[] movePosition;
	public Vector3[] angle;
	public Vector3 spawnLocation;
	public int numberOfPositions;

	public EnemyPattern (int[] _moveTime, Vector3 _spawnLocation){
		moveTime = _moveTime;
		numberOfPositions = moveTime.Length;
		spawnLocation = _spawnLocation;
	}

	public EnemyPattern(Vector3[] _movePosition, Vector3[] _angle, Vector3 _spawnLocation){
		movePosition = _movePosition;
		numberOfPositions = movePosition.Length;
		angle = _angle;
		spawnLocation = _spawnLocation; 
	}
}
