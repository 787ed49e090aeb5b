/*
 * Culls layer 10 beyond 15 units; the zero entries leave every other layer at the far clip plane.
 */
using UnityEngine;
 
public class cullinglayer : MonoBehaviour {
    void Start() {
        float[] distances = new float[32];
        distances[10]= 15;
        camera.layerCullDistances = distances;
		}
}
