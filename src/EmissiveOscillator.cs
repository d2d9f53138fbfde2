/*
 * Pulses the attached mesh's emission between white and black over a two-second cycle, and writes
 * each color both to its material and to the global illumination system.
 */
using UnityEngine;

    public class EmissiveOscillator : MonoBehaviour
    {
        private MeshRenderer emissiveRenderer;
        private Material emissiveMaterial;

        void Start()
        {
            emissiveRenderer = GetComponent<MeshRenderer>();
            emissiveMaterial = emissiveRenderer.material;
        }

        void Update()
        {
            // Sin(Time.time * PI) * 0.5 + 0.5 runs from 0 to 1 and back. At t=0 it is 0.5, giving
            // mid-grey; at t=0.5 it is 1, giving black; at t=1.5 it is 0, giving white.
            Color color = Color.Lerp(Color.white, Color.black, Mathf.Sin(Time.time * Mathf.PI) * 0.5f + 0.5f);
            emissiveMaterial.SetColor("_Emission", color);
            DynamicGI.SetEmissive(emissiveRenderer, color);
        }
    }
