/*
 * Periodically clones every item stacked in the asset's equipment holders while in play or editor
 * play. Each stacked item keeps its own spawningCounter, which advances by frame time and is reset
 * when a clone is made or play begins. The interval comes from the item's character asset, or
 * defaults to five seconds. Each clone is placed at a free point near the spawn position, marked
 * by a particle burst, and given an attack-targets-of-type power. Shortly afterwards that power is
 * told to target every asset type that carries the defend-to-win power.
 */
using UnityEngine;
using System.Collections;

public class X_Spawn : X_Power {

	private Coroutine delayRoutine;
	public float defaultSpawningFrequence = 5.0f;

	#region eventhandling
	public override void OnSubStateChangeSpecific(GuiSubState subState){
		// Counters are reset only when entering a play sub-state, so each round starts a full
		// interval before the first spawn.
		if(subState != GuiSubState.playPlay && subState != GuiSubState.editorPlay)
			return;

		foreach(EquipmentHolder holder in asset.anatomy.allEquipmentHolders)
		{
			foreach(X_Asset equipedAsset in holder.stackedItems){
				equipedAsset.spawningCounter = 0;
			}
		}
	}
	#endregion

		
	public void Update(){
		if(game.gui.guiSubState != GuiSubState.editorPlay && game.gui.guiSubState != GuiSubState.playPlay)
			return;

		foreach(EquipmentHolder holder in asset.anatomy.allEquipmentHolders)
		{
			foreach(X_Asset equipedAsset in holder.stackedItems){
				X_CharacterAsset characterAsset = equipedAsset.GetComponent<X_CharacterAsset>();
				equipedAsset.spawningCounter += Time.deltaTime;
				// The counter must exceed the interval. For example, at 5 s and 60 fps it fires on
				// the first frame past five seconds, then restarts from zero, dropping any
				// leftover time.
				if(characterAsset && (equipedAsset.spawningCounter > characterAsset.spawningFrequence)){
					equipedAsset.spawningCounter = 0;
					Spawn(equipedAsset); 
				}else if(!characterAsset && (equipedAsset.spawningCounter > defaultSpawningFrequence)){
					equipedAsset.spawningCounter = 0;
					Spawn(equipedAsset); 
				}
			}
		}
	}

	private SpawnParticleManager particles;
	private bool checkedForParticles;

	public void Spawn(X_Asset assetToSpawn){
		// The particle lookup runs once. The flag stops the search from repeating every spawn when
		// no particle manager exists.
		if(particles == null && !checkedForParticles){
			particles = asset.GetComponentInChildren<SpawnParticleManager>();
			checkedForParticles = true;
		}
		// The clone starts at the origin and is moved by SetupSpawnedAsset.
		X_Asset spawnedAsset = game.assets.CloneAsset(assetToSpawn, Vector3.zero, assetToSpawn.slug, -1, true);
		SetupSpawnedAsset(spawnedAsset);
	}
	private void ParticlesEffect(Color color, Vector3 pos){
		if(particles){
			particles.transform.position = pos + Vector3.up * 0.3f;
			particles.SetColor(color);
			particles.Play();
		}
	}
	private void SetupSpawnedAsset(X_Asset spawnedAsset){
		Vector3 v3 = asset.transform.position;
		// Falls back to the spawner's own position when the anatomy has no spawn position.
		if(asset.anatomy.spawnPosition)
			v3 = asset.anatomy.spawnPosition.position;
		Vector3 freeSpawnpoint = spawnedAsset.GetFreeSpawnpoint(v3);
		spawnedAsset.transform.position = freeSpawnpoint;
		ParticlesEffect(spawnedAsset.mainColor, freeSpawnpoint);

		// The power concept is fetched by slug from the loaded bundles and then added to the
		// clone.
		X_AttackTargetsOfType attackTargetTypesPowerConcept = (X_AttackTargetsOfType)game.assets.talnovoAssetBundles.GetLoadedItemBySlug("x_attacktargetsoftype");
		X_AttackTargetsOfType attackTargetPower = (X_AttackTargetsOfType)spawnedAsset.powers.AddPower(attackTargetTypesPowerConcept);

		if(attackTargetPower){
			// The coroutine runs on the game object, not on this power.
			game.StartCoroutine(GetSpawnedDelay(attackTargetPower));
		}else{
			// A clone that ends up without the attack power stops setup with an exception.
			throw new MissingReferenceException("attackTargetPower is null");
		}
	}

	IEnumerator GetSpawnedDelay(X_AttackTargetsOfType attackTargetPower){
		// Target types are added 0.1 seconds after the power is attached.
		yield return new WaitForSeconds(0.1f);
		foreach(string slug in game.controls.gameMechanics.GetAllSlugsFromAssetsWithPower("x_win_when_defended_1_minute")){
			attackTargetPower.AddTargetType(slug);
		}
	}
}
