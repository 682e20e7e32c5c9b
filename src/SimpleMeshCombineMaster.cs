/*
 * Component holding only a flag for generating lightmap UVs.
 */
using UnityEngine;

public class SimpleMeshCombineMaster : MonoBehaviour
{
   public bool generateLightmapUV;
}
