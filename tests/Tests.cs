/*
 * xUnit tests, each on a fresh Level. xUnit constructs the test class once per test, so the Level
 * constructor builds and starts the scene, and Dispose unloads it. The crate is a collider that is
 * not the player, used to check that volumes ignore other objects. Blits and gizmo cubes are read
 * from the end because those static lists persist between tests.
 */
using System;
using UnityEngine;
using Xunit;

// Each test loads a new level; the engine is static, so tests run one at a time.
public class Tests : Level, IDisposable
{
	/// <summary>
	/// The crate sits at (50, 50), away from every volume.
	/// </summary>
	Collider m_crate = body("crate", 50, 50, 1, 1).GetComponent<Collider>();

	public void Dispose()
	{
		unload();
	}

	[Fact]
	public void postProcessingBlitsLayersAndResizes()
	{
		Camera camera = GameObject.Find("base").GetComponent<Camera>();
		RenderTexture old = camera.targetTexture;
		Screen.width = 800;
		frame();
		RenderTexture working = Graphics.blits[^1].source;
		// The second-to-last blit takes the base camera's old target through the distortion
		// material into a working texture. The last blit then sends that texture to the screen
		// (null) through the overlay.
		Assert.Equal((old, working, m_post.m_distortion), Graphics.blits[^2]);
		Assert.Equal((working, (RenderTexture)null, m_post.m_overlay), Graphics.blits[^1]);
		frame();
		// After the second frame the old target is released, and the new one is 800 wide with
		// point filtering; aspect is 800 / 720, about 1.111.
		Assert.Equal((true, 800, FilterMode.Point, 800f / 720), (old.released, camera.targetTexture.width, camera.targetTexture.filterMode, camera.aspect));
	}

	[Fact]
	public void hintStrengthsFollowConfig()
	{
		Material distortion = m_post.m_distortion;
		frame();
		Assert.Equal((0.1625f, new Color(0.5f, 0.5f, 0.5f, 1)), (distortion.GetFloat("_hintOpacity"), distortion.GetColor("_hintWaveColor")));
		distortion.SetFloat("_hintOpacity", 0.9f);
		frame();
		// A value set directly on the material is still read back after another frame.
		Assert.Equal(0.9f, distortion.GetFloat("_hintOpacity"));
	}

	[Fact]
	public void resetTriggerRecentresCamera()
	{
		touch(m_resetTrigger, "OnTriggerStay", 10, 2);
		// Neither a stay message from the player nor an enter from the crate moves the camera,
		// which stays at (0, 0, -10).
		m_resetTrigger.SendMessage("OnTriggerEnter", m_crate);
		Assert.Equal(new Vector3(0, 0, -10), m_camera.transform.position);
		touch(m_resetTrigger, "OnTriggerEnter", 9, 1.5f);
		Assert.Equal(new Vector3(9, 1.5f, -10), m_camera.transform.position);
	}

	[Fact]
	public void climbZoneHoldsCentreLine()
	{
		touch(m_ladder, "OnTriggerStay", 20.5f, 1);
		m_ladder.SendMessage("OnTriggerStay", m_crate);
		// At x 20.5 the player is inside the ladder's 19 to 21 span, and the crate's stay message
		// leaves the zone set.
		Assert.Same(m_ladder, TicTacManager.getInstance().m_climbZone);
		touch(m_ladder, "OnTriggerStay", 20, 9.5f);
		// At y 9.5 the zone is cleared.
		Assert.Null(TicTacManager.getInstance().m_climbZone);
	}

	[Fact]
	public void climbZoneGizmoIsGreenBox()
	{
		m_ladder.SendMessage("OnDrawGizmos");
		// The cube takes the ladder's position and its collider size, with a depth of 1.
		Assert.Equal((new Color(0, 1, 0, 0.5f), new Vector3(20, 5, 0), new Vector3(2, 10, 1)), Gizmos.cubes[^1]);
	}

	[Fact]
	public void fragmentPickupPlaysSound()
	{
		m_fragment.SendMessage("OnTriggerEnter", m_crate);
		Assert.True(m_fragment.activeSelf);
		touch(m_fragment, "OnTriggerEnter", 30, 1.5f);
		Assert.False(m_fragment.activeSelf);
		Assert.Equal(new Vector3(30, 1, 0), GameObject.Find("pickupSound(Clone)").transform.position);
		touch(fragment(2), "OnTriggerEnter", 30, 1);
		// A second pickup must not add another sound clone.
		Assert.Single(GameObject.scene, o => o.name == "pickupSound(Clone)");
	}

	[Fact]
	public void fragmentRegistryByID()
	{
		Collectible.setActive(7, true);
		touch(m_fragment, "OnTriggerEnter", 30, 1);
		m_fragment.SendMessage("OnDestroy");
		GameObject reloaded = fragment(1);
		reloaded.SendMessage("Start");
		Assert.False(reloaded.activeSelf);
		Collectible.setActive(1, true);
		Assert.True(reloaded.activeSelf);
		// A second live fragment with ID 1 throws at Start, whereas the one reloaded after
		// OnDestroy does not.
		Assert.Throws<ArgumentException>(() => fragment(1).SendMessage("Start"));
	}
}
