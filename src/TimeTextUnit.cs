using UnityEngine;

/// <summary>
/// One timed text line of TimeTextMgr: shows a coloured message for its life time, then hides;
/// each newer message pushes it up one line.
/// </summary>
public class TimeTextUnit : MonoBehaviour
{
    public UILabel label;

    const float line_height = 30f;

    float _fLifeTime = 0f;

    void Awake()
    {
        if (label == null)
            label = GetComponent<UILabel>();
    }

    public void SetTimeText(string color_string, string str, float life_time)
    {
        gameObject.SetActive(true);
        transform.localPosition = Vector3.zero;
        label.text = string.Format("[{0}]{1}[-]", color_string, str);
        _fLifeTime = life_time;
    }

    public void UpTextLine()
    {
        if (gameObject.activeSelf)
            transform.localPosition += new Vector3(0, line_height, 0);
    }

    void Update()
    {
        _fLifeTime -= Time.deltaTime;
        if (_fLifeTime <= 0f)
            gameObject.SetActive(false);
    }
}
