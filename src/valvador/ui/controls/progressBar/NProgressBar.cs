using UnityEngine;
using valvador.core;

namespace valvador.ui.controls.progressBar
{
    /// <summary>
    /// Shows value - min of max - min as the fill of its bar.
    /// </summary>
    public class NProgressBar : NBehaviour
    {
        public RectTransform Fill;

        int _min;
        int _max;

        public int Value { get; private set; }
        public float Progress { get { return _max > _min ? Mathf.Clamp01((float)(Value - _min) / (_max - _min)) : 1f; } }

        public void Init(int min, int max)
        {
            _min = min;
            _max = max;
        }

        public void SetValue(int value)
        {
            Value = value;
            Fill.localScale = new Vector3(Progress, 1, 1);
        }
    }
}
