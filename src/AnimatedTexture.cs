using UnityEngine;

/// <summary>
/// Steps the renderer's material through the frames of a sprite sheet, left to right and top to
/// bottom, while enabled.
/// </summary>
public class AnimatedTexture : MonoBehaviour
{
    public int _columns = 2;
    public int _rows = 2;
    public float _framesPerSecond = 10f;

    private Renderer _ren;
    private float _frameTime = 0f;
    private int _frame = 0;

    void Awake()
    {
        _ren = GetComponent<Renderer>();
    }

    void Update()
    {
        _frameTime += Time.deltaTime;
        if (_frameTime < 1f / _framesPerSecond) { return; }
        _frameTime = 0f;

        _frame = (_frame + 1) % (_columns * _rows);
        // Texture offsets start at the bottom left, so the first row of the sheet is the top one.
        _ren.material.mainTextureOffset = new Vector2((_frame % _columns) / (float)_columns, 1f - (_frame / _columns + 1) / (float)_rows);
    }
}
