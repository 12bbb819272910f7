/*
 * Builds a wave from a random InvaderWave just above the screen every few whole beats while
 * spawning, and moves the built waves: sideways on every half beat, down on every whole beat.
 * Every wavesPerDifficulty waves the game gets harder.
 */
using System.Collections.Generic;
using UnityEngine;

public class SpawnController : SingletonBehaviour<SpawnController>
{
	public List<InvaderWave> invaderWaves = new List<InvaderWave>();
	/// <summary>
	/// Whole beats between waves once spawning is running.
	/// </summary>
	public int beatsBetweenWaves = 10;
	/// <summary>
	/// How far above the top edge a new wave's first row starts, inside the safe zone.
	/// </summary>
	public float spawnHeight = 10f;
	public float stepSide = 3f;
	public float stepDown = 5f;

	private List<Wave> waves = new List<Wave>();
	private bool spawning;
	private int beatsToNextWave;
	private int waveCount;

	/// <summary>
	/// The game camera's view as a world rect, read anew on each call so it follows the camera.
	/// </summary>
	public static Rect bounds
	{
		get
		{
			Camera camera = CameraController.Instance.gameCamera;
			Vector3 min = camera.ViewportToWorldPoint(Vector3.zero);
			Vector3 max = camera.ViewportToWorldPoint(Vector3.one);
			return new Rect(min.x, min.y, max.x - min.x, max.y - min.y);
		}
	}

	protected override void SingletonAwake()
	{
		Beat.onHalfBeat += Beat_onHalfBeat;
		Beat.onWholeBeat += Beat_onWholeBeat;
	}

	protected override void SingletonDestroy()
	{
		Beat.onHalfBeat -= Beat_onHalfBeat;
		Beat.onWholeBeat -= Beat_onWholeBeat;
	}

	public void StartSpawn()
	{
		spawning = true;
		beatsToNextWave = 0;
		Debug.Log("Spawning started");
	}

	public void StopSpawn()
	{
		spawning = false;
		Debug.Log("Spawning stopped");
	}

	public void Reset()
	{
		spawning = false;
		waves.Clear();
		waveCount = 0;
	}

	void Beat_onHalfBeat()
	{
		Step(stepSide, 0f);
	}

	void Beat_onWholeBeat()
	{
		Step(0f, stepDown);

		// StartSpawn zeroed the counter, so the decrement takes it below zero and the first whole
		// beat after starting spawns a wave at once.
		if(spawning && --beatsToNextWave <= 0)
		{
			SpawnWave();
		}
	}

	void Step(float side, float down)
	{
		Rect screen = bounds;
		foreach(Wave wave in waves)
		{
			wave.Step(side, down, screen);
		}
		// Waves left empty are dropped after every step.
		waves.RemoveAll(w => w.isEmpty);
	}

	void SpawnWave()
	{
		InvaderWave data = invaderWaves[Random.Range(0, invaderWaves.Count)];
		Rect screen = bounds;
		// Centres the columns: 5 columns 4 apart span 16, so the first column starts 8 left of the
		// screen centre.
		Vector3 origin = new Vector3(screen.center.x - (data.columns - 1) * data.columnSpacing / 2f, screen.yMax + spawnHeight, 0f);

		waves.Add(data.Build(origin));
		beatsToNextWave = beatsBetweenWaves;
		waveCount++;
		Debug.Log("Wave " + waveCount + ": " + data.name);

		// With wavesPerDifficulty 3, waves 3, 6, 9 and so on raise the difficulty; Reset sets the
		// count back to zero.
		if(waveCount % GameController.settings.wavesPerDifficulty == 0)
		{
			GameController.Instance.IncreaseDifficulty();
		}
	}
}
