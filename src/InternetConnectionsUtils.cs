/*
 * Checks for a network connection once at Start. It sends a WWW request to address and sets the
 * static isInternet to true if no error comes back. Nothing here ever sets it back to false.
 */
using System.Collections;
using System.Collections.Generic;
using System;
using UnityEngine;

public class InternetConnectionsUtils : MonoBehaviour {

    public static bool isInternet = false;

    /// <summary>
    /// The address asked; the scene may point it elsewhere.
    /// </summary>
    public string address = "http://google.com";

    IEnumerator checkInternetConnection(Action<bool> action)
    {
        WWW www = new WWW(address);
        // Waits until the request finishes; any error counts as no connection.
        yield return www;
        if (www.error != null)
        {
            action(false);
        }
        else
        {
            action(true);
        }
    }

    void Start () {
        StartCoroutine(checkInternetConnection((isConnected) =>
        {
            if (isConnected)
            {
                isInternet = true;
            }
        }));
    }
}
