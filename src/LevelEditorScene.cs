using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Keeps the editor's chunks; a chunk is found by the bounds that contain a point.
/// </summary>
public class LevelEditorScene : MonoBehaviour
{
    [SerializeField] protected List<LevelEditorChunk> _chunks = new List<LevelEditorChunk>();

    public void AddChunk(LevelEditorChunk chunk)
    {
        _chunks.Add(chunk);
    }

    /// <summary>
    /// The chunk's GameObject goes with it.
    /// </summary>
    public void RemoveChunk(LevelEditorChunk chunk)
    {
        _chunks.Remove(chunk);
        Destroy(chunk.gameObject);
    }

    public LevelEditorChunk ChunkContainsPoint(Vector3 point)
    {
        for (int i = 0; i < _chunks.Count; i++)
        {
            if (_chunks[i].bounds.Contains(point))
            {
                return _chunks[i];
            }
        }
        return null;
    }
}
