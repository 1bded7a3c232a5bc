/*
 * Keeps the HUD in step with MapManager. Each frame it copies the four block totals into text
 * fields, and when the selected type changes it shows a border image for that type only. Enter
 * toggles the instruction panel and Escape quits.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts
{
    public class DisplayManager : MonoBehaviour
    {
        /// <summary>
        /// Opaque white marks the selected type, and this white with zero alpha hides the other
        /// borders.
        /// </summary>
        private Color _trans = new Color(1f, 1f, 1f, 0);

        public GameObject InstructionPanel;
        public TextMeshProUGUI ResCount;
        public TextMeshProUGUI ComCount;
        public TextMeshProUGUI IndCount;
        public TextMeshProUGUI ParkCount;

        public Image ResImg;
        public Image ComImg;
        public Image IndImg;
        public Image ParkImg;

        private BlockTypes _lastType;
        /// <summary>
        /// Starts true, so the first press of Enter hides the panel.
        /// </summary>
        private bool _instructionVisible = true;

        void Start()
        {
            UpdateSelectedColor();
        }

        // Update is called once per frame
        void Update()
        {
            // Borders are redrawn only when the selection differs from the one last drawn.
            if (MapManager.Instance.SelectedBlockType != _lastType)
            {
                UpdateSelectedColor();
            }

            // MapManager refreshes these totals once a second, so the text changes at most that
            // often.
            ResCount.text = MapManager.Instance.ResidentialCount.ToString();
            ComCount.text = MapManager.Instance.CommercialCount.ToString();
            IndCount.text = MapManager.Instance.IndustrialCount.ToString();
            ParkCount.text = MapManager.Instance.ParkCount.ToString();

            if (Input.GetKeyDown(KeyCode.KeypadEnter) || Input.GetKeyDown(KeyCode.Return))
            {
                _instructionVisible = !_instructionVisible;
                InstructionPanel.SetActive(_instructionVisible);
            }

            if (Input.GetKeyDown(KeyCode.Escape))
            {
                Application.Quit();
            }
        }

        private void UpdateSelectedColor()
        {
            _lastType = MapManager.Instance.SelectedBlockType;
            SetHighlightBorders();
        }

        /// <summary>
        /// When the selection is Unused, none of the four images is shown.
        /// </summary>
        private void SetHighlightBorders()
        {
            // if selected -> remove alpha else ensure alpha at 0
            ResImg.color = _lastType == BlockTypes.Residential ? Color.white : _trans;
            ComImg.color = _lastType == BlockTypes.Commercial ? Color.white : _trans;
            IndImg.color = _lastType == BlockTypes.Industrial ? Color.white : _trans;
            ParkImg.color = _lastType == BlockTypes.Park ? Color.white : _trans;
        }
    }
}
