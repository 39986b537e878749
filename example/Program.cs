/*
 * Builds a small scene by hand and plays the engine's part. The constructor creates bodies with
 * colliders and wires their components, then broadcasts Awake and Start to every object. play()
 * runs frames, moves the player into each trigger volume and prints what changed. State passes
 * through static engine lists: GameObject.scene holds every object, while Graphics.blits and
 * Gizmos.cubes only grow.
 */
using System;
using UnityEngine;

// The scene as the engine loads it; Main plays the engine's part.
public class Level
{
	/// <summary>
	/// Field initializers run before the constructor body, so every body is already in the scene
	/// when Awake is broadcast.
	/// </summary>
	public GameObject m_player = body("player", 0, 0, 1, 2);
	public GameObject m_camera = new GameObject("camera");
	public GameObject m_resetTrigger = body("resetTrigger", 10, 1, 2, 2);
	public GameObject m_ladder = body("ladder", 20, 5, 2, 10);
	public GameObject m_fragment = fragment(1);
	public CameraPostProcess m_post;

	public Level()
	{
		m_player.AddComponent<TicTacManager>().m_camera = m_camera;
		m_camera.transform.position = new Vector3(0, 0, -10);
		m_post = m_camera.AddComponent<CameraPostProcess>();
		m_post.m_hintCamera = camera("hint");
		m_post.m_baseCamera = camera("base");
		m_post.m_distortionCamera = camera("distortion");
		m_post.m_overlayCamera = camera("overlay");
		m_post.m_distortion = new Material();
		m_post.m_distortion.SetFloat("_hintOpacity", 0.25f);
		m_post.m_distortion.SetColor("_hintWaveColor", new Color(0.75f, 0.75f, 0.75f, 1));
		m_post.m_overlay = new Material();
		m_resetTrigger.AddComponent<CameraResetTrigger>();
		m_ladder.AddComponent<ClimbZone>();
		m_fragment.GetComponent<Collectible>().m_pickupSound = new GameObject("pickupSound");
		// Awake reaches every object before any Start; TicTacManager.Awake sets the instance that
		// getInstance, and through it Trigger, reads.
		send("Awake");
		send("Start");
	}

	public static GameObject body(string name, float x, float y, float width, float height)
	{
		GameObject body = new GameObject(name);
		body.transform.position = new Vector3(x, y, 0);
		// size is the full extent centred on the position, so the ladder at (20, 5) sized 2 by 10
		// spans x 19 to 21 and y 0 to 10.
		body.AddComponent<Collider>().size = new Vector3(width, height, 1);
		return body;
	}

	static GameObject camera(string name)
	{
		return new GameObject(name).AddComponent<Camera>().gameObject;
	}

	public static GameObject fragment(int ID)
	{
		GameObject fragment = body("fragment" + ID, 30, 1, 1, 1);
		fragment.AddComponent<Collectible>().m_ID = ID;
		return fragment;
	}

	public void send(string message)
	{
		// ToArray takes a snapshot because handlers may instantiate objects into the list; objects
		// created during a broadcast miss that message.
		Array.ForEach(GameObject.scene.ToArray(), gameObject => gameObject.SendMessage(message));
	}

	public void frame()
	{
		send("Update");
		m_camera.SendMessage("OnRenderImage", null, null);
	}

	// Moves the player and reports a trigger event.
	public void touch(GameObject volume, string message, float x, float y)
	{
		// The move comes first so that the handler sees the new position; the volume receives the
		// player's collider as the other object.
		m_player.transform.position = new Vector3(x, y, 0);
		volume.SendMessage(message, m_player.GetComponent<Collider>());
	}

	public void unload()
	{
		send("OnDestroy");
		// Only the scene list is emptied; Graphics.blits and Gizmos.cubes keep their entries.
		GameObject.scene.Clear();
	}

	public static void Main()
	{
		new Level().play();
	}

	void play()
	{
		TicTacManager player = TicTacManager.getInstance();
		frame();
		// A frame's blits go to the screen when target is null, so this checks that the second
		// recorded blit is the screen pass.
		Console.WriteLine($"blits {Graphics.blits.Count}, last to screen {Graphics.blits[1].target == null}, hint {m_post.m_distortion.GetFloat("_hintOpacity")} {m_post.m_distortion.GetColor("_hintWaveColor").r}");
		touch(m_resetTrigger, "OnTriggerEnter", 10, 1.5f);
		Console.WriteLine($"reset trigger: camera at {m_camera.transform.position}");
		touch(m_ladder, "OnTriggerStay", 20, 3);
		Console.WriteLine($"on the ladder: zone {player.m_climbZone?.name}");
		touch(m_ladder, "OnTriggerStay", 20, 10);
		Console.WriteLine($"above it: zone {player.m_climbZone?.name ?? "none"}");
		touch(m_fragment, "OnTriggerEnter", 30, 1);
		Console.WriteLine($"fragment picked {player.hasPickedUpEmitterFragment(1)}, shown {m_fragment.activeSelf}, sound at {GameObject.Find("pickupSound(Clone)").transform.position}");
		Screen.width = 1920;
		frame();
		frame();
		RenderTexture buffer = m_post.m_baseCamera.GetComponent<Camera>().targetTexture;
		Console.WriteLine($"resized: buffers {buffer.width}x{buffer.height}");
		m_ladder.SendMessage("OnDrawGizmos");
		var cube = Gizmos.cubes[0];
		Console.WriteLine($"gizmo: green {cube.color.g}, alpha {cube.color.a}, at {cube.center}, size {cube.size}");
		unload();
	}
}
