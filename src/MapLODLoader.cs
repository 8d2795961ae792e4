/*
 * On HD-capable devices only, instantiates the "Prefabs/lod" object and collects its "LOD_"
 * children and their renderers in matching lists. Every 0.04 seconds, Update switches each
 * renderer off beyond 1700 units from the main camera and on within that distance.
 */
using System.Collections.Generic;
using Irrelevant.Assets.Scripts.Utils;
using UnityEngine;

public class MapLODLoader : UnityBehaviour
{
    private ActionTimer loadingObjectsTimer;
    private List<Transform> objects;
	private List<Renderer> renderers;

	protected override void Start()
	{
		if (Version.IsHdCapable)
		{
			var lod = ((GameObject) Instantiate(Resources.Load("Prefabs/lod"))).transform;

            loadingObjectsTimer = new ActionTimer(0.04f);

			objects = new List<Transform>();
			renderers = new List<Renderer>();

			for (int i = 0; i < lod.childCount; i++)
			{
				if (lod.GetChild(i).name.StartsWith("LOD_"))
				{
					objects.Add(lod.GetChild(i));
					renderers.Add(lod.GetChild(i).renderer);
				}
			}
		}
	}

	protected override void Update()
	{
		if (!Version.IsHdCapable)
			return;

		if (loadingObjectsTimer.Tick(Time.deltaTime))
		{
			var cameraPos = Camera.main.transform.position;

			for (int i = 0; i < objects.Count; i++)
			{
				var distance = Vector3.Distance(objects[i].position, cameraPos);

				// At exactly 1700 a renderer keeps its current state.
				if (renderers[i].enabled)
				{
					if (distance > 1700)
						renderers[i].enabled = false;
				}
				else
				{
					if (distance < 1700)
						renderers[i].enabled = true;
				}
			}

			loadingObjectsTimer.ResetTimer();
		}
	}
}
