using UnityEngine;

public class AutoDestroy : MonoBehaviour
{
    private float sumTime;
    public float autoDestroyTime = 3f;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        // Destroys on the first frame after the accumulated time reaches autoDestroyTime.
        if(sumTime < autoDestroyTime)
			sumTime += Time.deltaTime;
		else
			GameObject.DestroyObject(gameObject);
    }
}
