/*
 * Controls the scene's environment: ground look and collider, border renderers, fog, skybox,
 * ambient and directional light, camera clip distances and background colors, grass and background
 * sound. Initialization must set game first, since most methods reach the cameras and GUI through
 * it. Stylize applies a style and records the abyss flag that OnSubStateChange later uses to
 * switch off the ground collider during play, while Destylize resets colors and grass. FlashEffect
 * and Update together make a short flash of the effects light that fades out.
 */
using UnityEngine;
using UnityEngine.UI;

public class Scene : MonoBehaviour {

	private Game game;
	public GameObject background;
	public GameObject ground;
	public Light light;
	public Effects effects;
	public GameObject assetStuff;
	public Light effectsLight;
	public float effectsLightTargetIntensity;
	public GrassBatches grassBatches;
	public Renderer[] borderRenderers;
	public Material groundNormal;
	public Color defaultColor = Color.white;
	/// <summary>
	/// Set by Stylize; when true the ground collider is switched off in the play substates.
	/// </summary>
	private bool abyss;

	public void Initialization(Game game) {
		this.game = game;
	}

	/// <summary>
	/// Applies the target first, then lowers it by 30 per second and clamps it to 0..4. At 60 fps a
	/// flash of 4 drops by 0.5 per frame and is gone after about 8 frames; a value above 4 from
	/// FlashEffect shows for one frame and is then cut to 4.
	/// </summary>
	void Update() {
		effectsLight.intensity = effectsLightTargetIntensity;
		effectsLightTargetIntensity-=Time.deltaTime*30;
		effectsLightTargetIntensity = Mathf.Clamp(effectsLightTargetIntensity, 0, 4);
	}

	public void OnStateChange() {
		// Border renderers are shown only in the editor state.
		ToggleRenderers(game.gui.guiState==GuiState.editor);
	}

	public void OnSubStateChange() {
		// In play substates the collider goes off only for an abyss and is otherwise left as it
		// is; in any other substate it is always switched back on.
		if(game.gui.guiSubState==GuiSubState.editorPlay || game.gui.guiSubState==GuiSubState.playPlay) {
			if(abyss) {
				ground.GetComponent<Collider>().enabled=false;
			}
		} else {
			ground.GetComponent<Collider>().enabled=true;
		}
	}

	public void ToggleRenderers(bool onOff=true) {
		foreach(Renderer borderRenderer in borderRenderers) {
			borderRenderer.enabled = onOff;
		}
	}

	/// <summary>
	/// Fog ends one unit before the far clip plane (70 gives 69). Ground meshes are hidden when
	/// invisibleGround is set; otherwise they get the special or normal material with the texture
	/// tiled by localScale.x * 0.2 (scale 50 gives 10x10). Ambient colors are applied only when
	/// exactly three are given: sky, equator, ground.
	/// </summary>
	public void Stylize(bool abyss, bool fogOn, Material skyboxMaterial, Material specialGroundMaterial, Texture[] grassBatchesTextures, Color mainColor, Texture groundTexture, Color fogColor, Color lightColor, float lightIntensity, Vector3 lightDirection, Color[] ambientColors, AudioClip backgroundSound, int cameraFarClipPlane = 70, bool invisibleGround=false) {
		grassBatches.PlaceGrassBatches(grassBatchesTextures);
		// The gradient is shown at half alpha whatever alpha the style color had.
		mainColor.a = 0.5f;
		game.gui.GetGuiEditor().editorButtons.gradient.color = mainColor;
		light.color = lightColor;
		RenderSettings.fog = fogOn;
		if(fogOn) {
			RenderSettings.fogColor = fogColor;
			RenderSettings.fogEndDistance = (float) cameraFarClipPlane-1f;
		}
		if(skyboxMaterial) {
			RenderSettings.skybox = skyboxMaterial;
		}
		game.controls.cameras.editorCamera.mainCamera.GetComponent<Camera>().backgroundColor = fogColor;
		game.controls.cameras.editorCamera.mainCamera.GetComponent<Camera>().farClipPlane = (float)cameraFarClipPlane;
		game.controls.cameras.playerCameraFirstperson.GetComponent<Camera>().farClipPlane = (float)cameraFarClipPlane;
		game.controls.cameras.playerCameraBirdview.GetComponent<Camera>().backgroundColor = fogColor;
		game.controls.cameras.playerCameraBirdview.GetComponent<Camera>().farClipPlane = (float)cameraFarClipPlane;
		game.controls.cameras.playerCameraCar.GetComponentInChildren<Camera>(true).backgroundColor = fogColor;
		game.controls.cameras.playerCameraCar.GetComponentInChildren<Camera>(true).farClipPlane = (float)cameraFarClipPlane;
		foreach(MeshRenderer meshRenderer in ground.GetComponentsInChildren<MeshRenderer>()) {
			if(invisibleGround) {
				meshRenderer.enabled = false;
			} else {
				if(specialGroundMaterial) {
					meshRenderer.material = specialGroundMaterial;
				} else {
					meshRenderer.material = game.scene.groundNormal;
				}
				meshRenderer.enabled = true;
				meshRenderer.material.SetTexture("_MainTex", groundTexture);
				var textureScale = (meshRenderer.transform.localScale.x)*0.2f;
				meshRenderer.material.SetTextureScale("_MainTex", new Vector2(textureScale, textureScale));
			}
		}
		this.abyss = abyss;
		if(ambientColors.Length==3) {
			RenderSettings.ambientSkyColor = ambientColors[0];
			RenderSettings.ambientEquatorColor = ambientColors[1];
			RenderSettings.ambientGroundColor = ambientColors[2];
		}

		light.intensity=lightIntensity;
		light.transform.eulerAngles=lightDirection;
		SoundManager.Instance.SetBackgroundSound(backgroundSound);	
	}

	/// <summary>
	/// Resets camera backgrounds and fog color to defaultColor and hides the grass; fog state,
	/// skybox, lights, ground and clip planes stay as Stylize left them.
	/// </summary>
	public void Destylize() {
		game.controls.cameras.editorCamera.mainCamera.GetComponent<Camera>().backgroundColor = defaultColor;
		game.controls.cameras.playerCameraBirdview.GetComponent<Camera>().backgroundColor = defaultColor;
		game.controls.cameras.playerCameraFirstperson.GetComponent<Camera>().backgroundColor = defaultColor;
		RenderSettings.fogColor = defaultColor;
		grassBatches.Disable();
	}

	public void RemoveStuff() {
		Transform[] stuff = assetStuff.GetComponentsInChildren<Transform>();
		foreach(Transform child in stuff) {
			// GetComponentsInChildren includes assetStuff's own transform, so skipping it keeps
			// the container while everything under it is destroyed.
			if(child!=assetStuff.transform) {
				Destroy(child.gameObject);
			}
		}
	}

	/// <summary>
	/// Places the light, aims it at a point built from the x and z offsets at the light's own
	/// height, then fixes the pitch at 10 degrees keeping yaw and roll. The intensity becomes the
	/// starting value that Update fades.
	/// </summary>
	public void FlashEffect(Vector3 position, Vector3 target, Color color, float intensity) {
		effectsLight.transform.position = position;
		Vector3 flatTarget = new Vector3(position.x-target.x, position.y, position.z-target.z);
		effectsLight.transform.LookAt(flatTarget);
		effectsLight.transform.eulerAngles = new Vector3(10, effectsLight.transform.eulerAngles.y, effectsLight.transform.eulerAngles.z);
		effectsLight.color = color;
		effectsLightTargetIntensity = intensity;
	}
 }
