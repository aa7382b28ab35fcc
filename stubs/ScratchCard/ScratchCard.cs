// Stand-in for the scratch-card package (ScratchCardMain, ScratchCardController, ScratchCardEraseProgress): a small working
// replacement. The three sit on one GameObject; the card surface is a grid of cells that ScratchAt (the host's input) clears.
using System;
using UnityEngine;

/// <summary>
/// The card: whether it can be scratched now, and revealing it all at once.
/// </summary>
public class ScratchCardMain : MonoBehaviour
{
    private bool m_CanScratch = true;

    public bool CanScratch
    {
        get { return m_CanScratch; }
        set { m_CanScratch = value; }
    }

    /// <summary>
    /// Clears every cell left, whether or not scratching is allowed; the progress goes to 1.
    /// </summary>
    public void ShowAll()
    {
        GetComponent<ScratchCardController>().EraseAll();
    }
}

/// <summary>
/// The scratch surface: a grid of cells over the card, uv 0..1 on both axes.
/// </summary>
public class ScratchCardController : MonoBehaviour
{
    private const int Size = 20;

    private readonly bool[] m_Erased = new bool[Size * Size];
    private int m_ErasedCount;
    private Camera m_Camera;

    public void Init(Camera camera)
    {
        m_Camera = camera;
    }

    /// <summary>
    /// Stand-in only (the host's input): clears the cells whose centre lies within the brush around uv, while the
    /// card can be scratched, then reports the progress.
    /// </summary>
    public void ScratchAt(Vector2 uv, float brushRadius = 0.15f)
    {
        if (!GetComponent<ScratchCardMain>().CanScratch)
        {
            return;
        }
        for (int i = 0; i < m_Erased.Length; i++)
        {
            float dx = (i % Size + 0.5f) / Size - uv.x;
            float dy = (i / Size + 0.5f) / Size - uv.y;
            if (!m_Erased[i] && dx * dx + dy * dy <= brushRadius * brushRadius)
            {
                m_Erased[i] = true;
                m_ErasedCount++;
            }
        }
        GetComponent<ScratchCardEraseProgress>().SetProgress((float)m_ErasedCount / m_Erased.Length);
    }

    /// <summary>
    /// Restores every cell; the progress goes back to 0 without being raised.
    /// </summary>
    public void ResetScratchCard()
    {
        Array.Clear(m_Erased, 0, m_Erased.Length);
        m_ErasedCount = 0;
        GetComponent<ScratchCardEraseProgress>().ResetProgress();
    }

    internal void EraseAll()
    {
        for (int i = 0; i < m_Erased.Length; i++)
        {
            m_Erased[i] = true;
        }
        m_ErasedCount = m_Erased.Length;
        GetComponent<ScratchCardEraseProgress>().SetProgress(1f);
    }
}

/// <summary>
/// Raises the erased fraction (0..1) each time it changes.
/// </summary>
public class ScratchCardEraseProgress : MonoBehaviour
{
    private float m_Progress;

    public event Action<float> OnProgress;

    internal void SetProgress(float progress)
    {
        if (progress == m_Progress)
        {
            return;
        }
        m_Progress = progress;
        if (OnProgress != null)
        {
            OnProgress(progress);
        }
    }

    internal void ResetProgress()
    {
        m_Progress = 0;
    }
}
