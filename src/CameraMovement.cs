/*
 * Moves the camera each frame from keyboard and scroll input, after placing it at x and z of 20 on
 * start while keeping its height.
 */
using UnityEngine;

namespace Assets.Scripts
{
    public class CameraMovement : MonoBehaviour
    {
        private void Start()
        {
            var pos = transform.position;
            pos.x = 20;  
            pos.z = 20;  
            transform.position = pos;
        }

        void Update()
        {
            if (Input.GetKey(KeyCode.W))
            {
                // Each step is scaled by deltaTime, so the camera moves 2 units per second along
                // its own axes at any frame rate.
                transform.position += transform.forward * Time.deltaTime * 2f;
            }
            if (Input.GetKey(KeyCode.S))
            {
                transform.position -= transform.forward * Time.deltaTime * 2f;
            }
            if (Input.GetKey(KeyCode.A))
            {
                transform.position -= transform.right * Time.deltaTime * 2f;
            }
            if (Input.GetKey(KeyCode.D))
            {
                transform.position += transform.right * Time.deltaTime * 2f;
            }
            // Scrolling down raises the camera along its up axis and scrolling up lowers it, at 10
            // units per second for each frame the wheel moves.
            if (Input.mouseScrollDelta.y < 0)
            {
                transform.position += transform.up * Time.deltaTime * 10f;
            }
            if (Input.mouseScrollDelta.y > 0)
            {
                transform.position -= transform.up * Time.deltaTime * 10f;
            }
            if (Input.GetKeyDown(KeyCode.F))
            {
                Screen.fullScreen = !Screen.fullScreen;
            }
        }
    }
}
