/*
 * Destroys the game object this component is on when close is called; Start and Update do nothing.
 */
using System;
using UnityEngine;

public class FirstScreen : MonoBehaviour
{

    private void Start()
    {
    }

    private void Update()
    {
    }

    public void close()
    {
        UnityEngine.Object.Destroy(base.gameObject);
    }
}
