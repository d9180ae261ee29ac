/*
 * Holds a zone label and a list of game objects in public fields for other code or the inspector;
 * it has no behaviour of its own.
 */
using System.Collections.Generic;
using UnityEngine;

public class ZoneItem : MonoBehaviour {

    public List<GameObject> ZoneChildren = new List<GameObject>();
    public string ZoneLabel;

    // Start is called before the first frame update
    void Start() {
    }

    // Update is called once per frame
    void Update() {
    }
}
