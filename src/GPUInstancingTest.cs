/*
 * Spawns a set number of prefab copies at random points within a radius. It parents them under
 * this object and gives each copy its own random _Color through one reused MaterialPropertyBlock.
 * When a copy has no MeshRenderer of its own, its direct children get the color instead.
 */
using UnityEngine;

    public class GPUInstancingTest : MonoBehaviour
    {
        public Transform prefab;
        public int instances = 5000;

        public float radius = 50f;

        void Start()
        {
            MaterialPropertyBlock properties = new MaterialPropertyBlock();
            for (int i = 0; i < instances; i++)
            {
                Transform t = Instantiate(prefab);
                t.localPosition = Random.insideUnitSphere * radius;
                // The position was set while the copy had no parent, so it was a world position.
                // SetParent keeps world position by default, so the sphere is centred on the world
                // origin rather than on this object.
                t.SetParent(transform);
                properties.SetColor("_Color", new Color(
                	Random.value, Random.value, Random.value
                ));
                MeshRenderer meshRenderer = t.GetComponent<MeshRenderer>();
                if (meshRenderer)
                {
                    meshRenderer.SetPropertyBlock(properties);
                }
                else
                {
                    // Only direct children are searched, so renderers nested deeper keep the
                    // prefab's own color.
                    for (int c = 0; c < t.childCount; c++)
                    {
                        meshRenderer = t.GetChild(c).GetComponent<MeshRenderer>();
                        if (meshRenderer)
                        {
                            meshRenderer.SetPropertyBlock(properties);
                        }
                    }
                }
            }
        }
    }
