/*
 * Drives the level editor scene with made-up mouse and key events and checks the chunks and blocks
 * it builds. Editor loads the scene and passes field names and values to Host.Set before any event
 * is sent. Mouse and Key wrap events sent through Host.SendEvent. Cells runs a frame first, so
 * counts are read after that frame's updates. The default mouse position of 400, 300 is the centre
 * of the stub camera's 800 by 600 view.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class LevelEditorTests : GameTest
{
    static LevelEditor Editor(params object[] fields)
    {
        Scenes.Load("Level Editor");
        return Host.Set(Find<LevelEditor>("Editor"), fields);
    }

    static void Mouse(EventType type, float x = 400f, float y = 300f, bool control = false)
    {
        Host.SendEvent(new Event { type = type, mousePosition = new Vector2(x, y), control = control });
    }

    static void Key(char character, KeyCode keyCode = KeyCode.None)
    {
        Host.SendEvent(new Event { type = EventType.KeyDown, character = character, keyCode = keyCode });
    }

    static LevelEditorChunk[] Chunks()
    {
        return Object.FindObjectsOfType<LevelEditorChunk>();
    }

    static int Cells()
    {
        Host.Frame();
        return Chunks().Sum(c => c.cellCount);
    }

    [Fact]
    public void ClicksCreateRotateAndDeleteTheBlockInTheCellUnderTheMouse()
    {
        Editor();
        Mouse(EventType.MouseDown);
        Mouse(EventType.MouseDown);
        LevelEditorChunk chunk = Chunks().Single();
        Assert.Equal(1, chunk.cellCount);
        Transform block = chunk.transform.GetChild(0);
        // The cell under the view's centre is expected to be centred at 4.5, 4.5, -0.5, and its
        // chunk at 5, 5, -5.
        Assert.Equal(new Vector3(4.5f, 4.5f, -0.5f), block.position);
        Assert.Equal(new Vector3(5f, 5f, -5f), chunk.center);
        Assert.Equal(1f, block.forward.x, 3);

        Key('c');
        Mouse(EventType.MouseDown);
        Assert.Equal(-1f, block.forward.z, 3);

        Key('c');
        Mouse(EventType.MouseDown);
        Host.Frame();
        Assert.False(block);
        Assert.Empty(Chunks());
    }

    [Fact]
    public void SnapsToCellCentresAndPutsCellsInTheChunkWhoseBoundsHoldThem()
    {
        LevelEditor editor = Editor();
        // Each coordinate is expected to go to a cell centre: 2.3 to 2.5, 3 to 2.5 and -0.2 to
        // -0.5.
        Assert.Equal(new Vector3(2.5f, 2.5f, -0.5f), editor.Snap(new Vector3(2.3f, 3f, -0.2f)));

        Mouse(EventType.MouseDown);
        // A press at x = 764 is expected to fall in a cell of the next chunk along x, giving two
        // chunks centred at x = 5 and 15.
        Mouse(EventType.MouseDown, 764f);
        Assert.Equal(new[] { 5f, 15f }, Chunks().Select(c => c.center.x).OrderBy(x => x));
        // After the two placements, Info is expected to report no empty cells.
        Assert.Contains("Total Empty Cells 0", Log(editor.Info));
    }

    [Fact]
    public void ABrushActsOnEachOfItsCellsAndPaintsWhileDragging()
    {
        Editor("_brushSize", new Vector3(2f, 1f, 2f));
        Mouse(EventType.MouseDrag);
        // A drag with no press before it is expected to paint nothing.
        Assert.Equal(0, Cells());
        Mouse(EventType.MouseDown);
        // One press with a 2 by 1 by 2 brush is expected to fill four cells.
        Assert.Equal(4, Cells());

        Key('b');
        Mouse(EventType.MouseDrag, 500f);
        // After the b key, a drag at x = 500 is expected to paint another four cells, for eight in
        // all.
        Assert.Equal(8, Cells());
    }

    [Fact]
    public void KeysCycleLayerAndActiveAndRaycastModePlacesBesideOrOnTheBlockHit()
    {
        Editor();
        Key('-');
        Key('=');
        Mouse(EventType.MouseDown);
        // After the - and = keys, the block is expected at z = 0.5, one layer away from the -0.5
        // seen in the other tests.
        Assert.Equal(0.5f, Chunks().Single().transform.GetChild(0).position.z);

        Key('\0', KeyCode.Escape);
        Mouse(EventType.MouseDown, 200f);
        // Escape is expected to turn the editor off, so the press at x = 200 adds nothing; the
        // second Escape turns it back on.
        Assert.Equal(1, Cells());
        Key('\0', KeyCode.Escape);

        Key('m');
        // In the mode the m key selects, a control-click is expected to add nothing, while a plain
        // click adds a cell beside the block it hits, at 4.5, 4.5, -0.5.
        Mouse(EventType.MouseDown, control: true);
        Assert.Equal(1, Cells());
        Mouse(EventType.MouseDown);
        Assert.Equal(2, Cells());
        Assert.Contains(Chunks(), c => c.GetGameObject(new Vector3(4.5f, 4.5f, -0.5f)) != null);
    }

    [Fact]
    public void RaycastModePlacesOneWholeCellBesideTheBlockHit()
    {
        Editor("_cellSize", new Vector3(2f, 2f, 2f));
        Mouse(EventType.MouseDown);
        Key('m');
        Mouse(EventType.MouseDown);
        Assert.Equal(2, Cells());
        // With 2-unit cells, the block added beside the one that was hit is expected to be centred
        // at 5, 5, -3, one whole cell away.
        Assert.Contains(Chunks(), c => c.GetGameObject(new Vector3(5f, 5f, -3f)) != null);
    }

    [Fact]
    public void RepaintDrawsTheGridLinesAndTheLayer()
    {
        Editor();
        Mouse(EventType.Repaint);
        // One repaint is expected to give 44 line draws and 4 quad draws; the first and third
        // draws carry red values of 0.1 and 0.4.
        Assert.Equal(44, GL.drawn.Count(d => d.mode == GL.LINES));
        Assert.Equal(4, GL.drawn.Count(d => d.mode == GL.QUADS));
        Assert.Equal(0.1f, GL.drawn[0].color.r, 3);
        Assert.Equal(0.4f, GL.drawn[2].color.r, 3);
    }
}
