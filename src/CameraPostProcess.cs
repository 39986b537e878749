/*
 * Composes the final frame from four cameras, each drawing into its own screen-sized texture.
 * Every frame, the base image is blitted through the distortion material, which also samples the
 * distortion and hint textures, into a working texture. That result is then blitted through the
 * overlay material to the screen. Update polls the config for line and wave strengths and, when
 * the screen size changes, rebuilds the textures flagged by the render callback.
 */
using UnityEngine;

public class CameraPostProcess : MonoBehaviour {

	public GameObject m_hintCamera;
	private RenderTexture m_hintBuffer;

	public GameObject m_baseCamera;
	private RenderTexture m_baseBuffer;

	public GameObject m_distortionCamera;
	private RenderTexture m_distortionBuffer;
	public Material m_distortion;

	public GameObject m_overlayCamera;
	private RenderTexture m_overlayBuffer;
	public Material m_overlay;

	/// <summary>
	/// Intermediate target between the distortion pass and the overlay pass; no camera draws into
	/// it.
	/// </summary>
	private RenderTexture m_workingBuffer;

	/// <summary>
	/// Cleared by OnRenderImage when the resolution changes; Update rebuilds every buffer while it
	/// is false.
	/// </summary>
	private bool m_isInitialized = false;

	private float m_hintLineForce = 0.1625f;
	private float m_hintWaveForce = 0.5f;

	// Use this for initialization
	private void Start () {

		initializeBuffers();

		// Seeds the cached strengths from the material, so Update writes only when a config value
		// differs from them.
		m_hintLineForce = m_distortion.GetFloat("_hintOpacity");
		m_hintWaveForce = m_distortion.GetColor("_hintWaveColor").r;

	}
	
	// Update is called once per frame
	private void Update () {
	
		float newLineForce = GameData.getInstance().getFloat("config.cfg", "game", "lineEffectForce");
		float newWaveForce = GameData.getInstance().getFloat("config.cfg", "game", "waveEffectForce");

		if (newLineForce != m_hintLineForce) {
			m_hintLineForce = newLineForce;
			m_distortion.SetFloat("_hintOpacity", m_hintLineForce);
		}

		if (newWaveForce != m_hintWaveForce) {
			m_hintWaveForce = newWaveForce;
			// The wave strength is stored as a grey colour, and Start reads back only its red
			// channel.
			m_distortion.SetColor("_hintWaveColor", new Color(m_hintWaveForce, m_hintWaveForce, m_hintWaveForce, 1) );
		}

		if (!m_isInitialized) {
			initializeBuffers();
		}

	}

	public void initializeBuffers() {

		// The float cast avoids integer division: 1920x1080 gives about 1.78 rather than 1.
		float aspect = (float)Screen.width / Screen.height;

		// Camera aspects are reset only when an old buffer existed, so this happens on a rebuild
		// but not on the first call.
		if (m_hintBuffer != null) {
			m_hintBuffer.Release();
			m_hintBuffer = null;
			m_hintCamera.GetComponent<Camera>().aspect = aspect;
		}

		if (m_baseBuffer != null) {
			m_baseBuffer.Release();
			m_baseBuffer = null;
			m_baseCamera.GetComponent<Camera>().aspect = aspect;
		}

		if (m_distortionBuffer != null) {
			m_distortionBuffer.Release();
			m_distortionBuffer = null;
			m_distortionCamera.GetComponent<Camera>().aspect = aspect;
		}

		if (m_overlayBuffer != null) {
			m_overlayBuffer.Release();
			m_overlayBuffer = null;
			m_overlayCamera.GetComponent<Camera>().aspect = aspect;
		}

		if (m_workingBuffer != null) {
			m_workingBuffer.Release();
			m_workingBuffer = null;
		}

		m_hintBuffer = new RenderTexture(Screen.width, Screen.height, 24);
		// Point filtering takes the nearest texel, with no blending between neighbours.
		m_hintBuffer.filterMode = FilterMode.Point;
		m_hintCamera.GetComponent<Camera>().targetTexture = m_hintBuffer;

		m_baseBuffer = new RenderTexture(Screen.width, Screen.height, 24);
		m_baseBuffer.filterMode = FilterMode.Point;
		m_baseCamera.GetComponent<Camera>().targetTexture = m_baseBuffer;

		m_distortionBuffer = new RenderTexture(Screen.width, Screen.height, 24);
		m_distortionBuffer.filterMode = FilterMode.Point;
		m_distortionCamera.GetComponent<Camera>().targetTexture = m_distortionBuffer;

		m_overlayBuffer = new RenderTexture(Screen.width, Screen.height, 24);
		m_overlayBuffer.filterMode = FilterMode.Point;
		m_overlayCamera.GetComponent<Camera>().targetTexture = m_overlayBuffer;

		m_workingBuffer = new RenderTexture(Screen.width, Screen.height, 24);
		m_workingBuffer.filterMode = FilterMode.Point;

		m_isInitialized = true;

	}

	private void OnRenderImage(RenderTexture source, RenderTexture destination) {

		m_distortion.SetTexture("_distortionBuffer", m_distortionBuffer);
		m_distortion.SetTexture("_hintBuffer", m_hintBuffer);

		Graphics.Blit(m_baseBuffer, m_workingBuffer, m_distortion);

		m_overlay.SetTexture("_overlayBuffer", m_overlayBuffer);

		Graphics.Blit(m_workingBuffer, null, m_overlay);

		// This only flags the size mismatch; the textures are recreated in the next Update, so
		// this frame still uses the old ones.
		if (Screen.width != m_baseBuffer.width || Screen.height != m_baseBuffer.height) {
			m_isInitialized = false;
		}

	}

}
