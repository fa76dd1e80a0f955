/*
 * A particle effect that removes itself after the particle system's duration and, when destroyed,
 * also destroys each material on that system's renderer.
 */
using UnityEngine;

public class GetFishEffect : ParticleAutoDestroy
{
	[SerializeField]
	private string strMaterialName = string.Empty;

	protected override void Start()
	{
		particle = GetComponent<ParticleSystem>();
		SetMaterial();
		// Start overrides the base without calling it, so the timed destroy is scheduled here
		// instead.
		Destroy (this.gameObject ,particle.duration);
	}
	
	void SetMaterial ()
	{

	}
	
	private void OnDestroy()
	{
		Renderer render = particle.GetComponent<Renderer>();
		if (render != null && render.materials != null)
		{
			for (int i = 0; i < render.materials.Length; i++)
			{
				var m = render.materials[i];
				DestroyImmediate(m);
			}
		}
	}

}
