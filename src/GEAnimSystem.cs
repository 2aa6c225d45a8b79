/*
 * A GUIAnimSystem subclass that adds only empty Start and Update methods.
 */
using UnityEngine;

public class GEAnimSystem : GUIAnimSystem
{
	void Start()
	{

	}

    void Update()
    {
        
    }
}
