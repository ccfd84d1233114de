/*
 * Drives a flock animation. FlyGo sets the Animator "fly" flag on this bird and on three bird
 * prefabs held by Effect.instance, and disableGo destroys this object together with those three.
 */
using UnityEngine;

public class BirdFly : MonoBehaviour
{
    public static BirdFly instance;

    public bool checkFly;

    Animator amin;
    public Vector3 startPos = new Vector3(3.9f, 1.11f, 0);
    public Vector3 endPos = new Vector3(-3.14f, 0.09f, 0);

    void Awake() {

        checkFly = false;
        // The most recent Awake takes the static reference; duplicates are not checked.
        instance = this;

    }

	void Start () 
	{

        amin = GetComponent<Animator>();
	}

    public void FlyGo() {
        amin.SetBool("fly", true);

        Effect.instance.Bird2NewPrefab.GetComponent<Animator>().SetBool("fly", true);

        Effect.instance.bird4Prefab.GetComponent<Animator>().SetBool("fly", true);
        Effect.instance.bird5Prefab.GetComponent<Animator>().SetBool("fly", true);
    
    }
	
	void Update () 
	{
	
	}

    public void disableGo()
    {

        Destroy(gameObject);
        Destroy(Effect.instance.Bird2NewPrefab);
        Destroy(Effect.instance.bird4Prefab);
        Destroy(Effect.instance.bird5Prefab);
    }
}
