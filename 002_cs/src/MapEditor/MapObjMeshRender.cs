/*
 * On start, tints the listed map object meshes with the player's saved colour. Also declares a
 * component that holds one inspector flag for each listed unit name.
 */
using UnityEngine;
using Framework;

namespace MapEditor
{
    public class MapObjMeshRender : MonoBehaviour
    {
        public GameObject[] MeshRenderers;

        // Use this for initialization
        void Start()
        {
            SetMaterialColor();
        }

        private void SetMaterialColor()
        {
            // The colour saved under PlayerColor goes to both the _MyColor and _TheirColor shader
            // properties, so every entry in MeshRenderers must have a renderer.
            Color color = PlayerPrefsX.GetColor("PlayerColor");
            for (int i = 0; i < MeshRenderers.Length; i++)
            {
                MeshRenderers[i].renderer.material.SetColor("_MyColor", color);
                MeshRenderers[i].renderer.material.SetColor("_TheirColor", color);
            }
        }
    }

    public class MapObjMutexConfig : MonoBehaviour
    {
        public bool Tank;
        public bool Bunker;
        public bool Turret;
        public bool Canon;
        public bool Bomb;
        public bool Geyser;
        public bool Sniper;
        public bool Ruche;
        public bool DalleTrap;
        public bool Turtle;
        public bool RotoTank;
        public bool Tesla;
        public bool Van;
        public bool Gurad;
    }
}
