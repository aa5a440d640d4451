/*
 * Hides every Renderer under theObject while a collider is inside this object's trigger, and shows
 * them again when a collider leaves.
 */
using UnityEngine;

public class DisableObjects : MonoBehaviour {

	public GameObject theObject;

	Renderer[] renders;

	// Use this for initialization
	void Start () {
		// Renderers are collected once at Start, so renderers added under theObject later are not
		// toggled.
		Component[] renderers = theObject.transform.GetComponentsInChildren(typeof(Renderer));
        renders = new Renderer[renderers.Length];
        for(int i = 0; i < renderers.Length; i++)
        {
            renders[i] = renderers[i] as Renderer;
        }
        if(renders == null)
            renders = new Renderer[0];
	}

	void OnTriggerEnter () {

		foreach(Renderer render in renders){
			render.enabled=false;
		}

	}

	void OnTriggerExit(){

		foreach(Renderer render in renders){
			render.enabled=true;
		}
	}
}
