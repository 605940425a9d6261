using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// One chunk of the editor's grid: its bounds and the cells placed in it, their objects parented to it.
/// </summary>
public class LevelEditorChunk : MonoBehaviour
{
    [SerializeField] private LevelEditorScene _scene;
    [SerializeField] private Bounds _bounds;
    [SerializeField] private List<LevelEditorCell> _cells = new List<LevelEditorCell>();

    public Bounds bounds { get { return _bounds; } }
    public Vector3 center { get { return _bounds.center; } }
    public int cellCount { get { return _cells.Count; } }
    public List<LevelEditorCell> Cells { get { return _cells; } }

    public void Set(LevelEditorScene scene, Bounds bounds)
    {
        _scene = scene;
        _bounds = bounds;
        transform.position = bounds.center;
    }

    public void Add(Vector3 position, GameObject go)
    {
        go.transform.SetParent(transform);
        _cells.Add(new LevelEditorCell(position, go));
    }

    /// <summary>
    /// Destroys the object of the cell at point and drops the cell.
    /// </summary>
    public void Remove(Vector3 point)
    {
        LevelEditorCell cell = GetCell(point);
        if (cell == null)
            return;

        Destroy(cell.gameObject);
        _cells.Remove(cell);
    }

    public GameObject GetGameObject(Vector3 point)
    {
        LevelEditorCell cell = GetCell(point);
        return cell == null ? null : cell.gameObject;
    }

    private LevelEditorCell GetCell(Vector3 point)
    {
        for (int i = 0; i < _cells.Count; i++)
        {
            if (_cells[i] != null && _cells[i].position == point)
                return _cells[i];
        }
        return null;
    }
}
