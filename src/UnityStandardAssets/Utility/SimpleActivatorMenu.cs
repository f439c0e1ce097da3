/*
 * Cycles through a list of objects, keeping only one of them active and showing its name on a GUI
 * text.
 */
using UnityEngine;


namespace UnityStandardAssets.Utility
{
    public class SimpleActivatorMenu : MonoBehaviour
    {
        // An incredibly simple menu which, when given references
        // to gameobjects in the scene
        public GUIText camSwitchButton;
        public GameObject[] objects;

        private int m_CurrentActiveObject;


        private void OnEnable ()
        {
            // Enabling resets the index to 0 and shows the first name, but does not change which
            // objects are active.
            m_CurrentActiveObject = 0;
            camSwitchButton.text = objects[m_CurrentActiveObject].name;
        }


        public void NextCamera()
        {
            // Wraps past the end, so with three objects the index goes 0, 1, 2, 0, and every other
            // object is deactivated.
            int nextactiveobject = m_CurrentActiveObject + 1 >= objects.Length ? 0 : m_CurrentActiveObject + 1;

            for (int i = 0; i < objects.Length; i++)
            {
                objects[i].SetActive(i == nextactiveobject);
            }

            m_CurrentActiveObject = nextactiveobject;
            camSwitchButton.text = objects[m_CurrentActiveObject].name;
        }
    }
}
