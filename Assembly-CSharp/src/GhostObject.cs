/*
 * Keeps a static registry of ghost objects. Each instance gets a fresh GUID as objectId, and Init
 * records the ghost id and adds the instance to the shared list.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using System.Linq;

public class GhostObject : MonoBehaviour
{
    public static List<GhostObject> GhostObjects = new List<GhostObject>();

    public string ghostId;
    public string objectId = Guid.NewGuid().ToString();

    public void Init(string _id)
    {
        ghostId = _id;

        // The GUID check keeps repeated Init calls on the same instance from adding it to the list
        // twice.
        if (!GhostObjects.Any(i => i.objectId == objectId))
        {
            GhostObjects.Add(this);
        }
    }
}
