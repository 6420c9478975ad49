/*
 * Keeps a flag for whether a connection is wanted: Connect sets desired_connection_state to true,
 * Disconnect sets it to false, and OnDestroy calls Disconnect. AuthMsg pairs a fixed
 * "authenticate" name with a username.
 */
using UnityEngine;
using UnityEngine.Networking;
using Newtonsoft.Json;

class AuthMsg 
{
    public string name;
    public string username;

    public AuthMsg (string username) 
    {
        // The name is fixed to "authenticate"; only the username varies between instances.
        this.name = "authenticate";
        this.username = username;
    }
}

public class SocketDaddy : MonoBehaviour 
{
    bool desired_connection_state = false;

    void OnDestroy () 
    {
        this.Disconnect();
    }

    public void Send (string message)
    {
    }

    public void Connect () 
    {
        this.desired_connection_state = true;
    }

    public void Disconnect () 
    {
        this.desired_connection_state = false;
    }
}
