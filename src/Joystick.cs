/*
 * On-screen joystick for UI input. Pressing away from the base moves the base under the finger,
 * dragging moves the knob within a radius, and the knob offset becomes the axis vector other code
 * reads. Initialize records the base's resting spot on enable, and Start fetches the UI camera and
 * canvas. A press alone leaves the axis unchanged until a drag, and release returns both parts to
 * rest with a zero axis. Update fades the stick in while pressed and out afterwards.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class Joystick : MonoBehaviour, IPointerDownHandler, IPointerUpHandler, IDragHandler
{
    private bool down;

    public Vector3 axis { get; protected set; }
    private Vector3 offset;
    private Vector3 spBottom;

    [SerializeField] private float distance;
    [SerializeField] private float treshold;

    [SerializeField] private RectTransform top;
    [SerializeField] private RectTransform bottom;
    [SerializeField] private CanvasGroup canvasGroup;

    [SerializeField] private Direction direction;

    private Camera _camera;
    private Canvas _canvas;

    private void OnEnable()
    {
        Initialize();
    }

    private void Start()
    {
        _camera = Game.Get<CameraUI>().component;
        _canvas = Game.Get<UI>().canvas;
        canvasGroup.alpha = 0f;
    }

    private void Update()
    {
        // Alpha moves 2 per second, so a full fade takes half a second.
        float value = down ? 1 : 0;
        canvasGroup.alpha = Mathf.MoveTowards(canvasGroup.alpha, value, Time.deltaTime * 2f);
    }

    public virtual void OnPointerDown(PointerEventData data)
    {
        down = true;
        Vector3 position = data.position;
        position.z = _canvas.planeDistance;
        position = _camera.ScreenToWorldPoint(position);
        // Squared lengths avoid a square root: with treshold 50, a touch 60 units away gives 3600
        // against 2500, so the base jumps to the touch.
        float magnitude = (position - bottom.position).sqrMagnitude;
        float dist = (treshold * treshold);

        Debug.LogFormat("SqrMag: {0}, distance: {1}", magnitude, dist);

        if (magnitude > dist)
        {
            bottom.position = position;
            top.localPosition = Vector3.zero;
        }

        // Nothing reads the offset.
        offset = top.position - bottom.InverseTransformPoint(position);
    }

    public virtual void OnPointerUp(PointerEventData data)
    {
        down = false;
        bottom.position = spBottom;
        top.localPosition = Vector3.zero;
        UpdateValue(top.localPosition);
    }

    public void OnDrag(PointerEventData data)
    {
        Vector3 position = data.position;
        position.z = _canvas.planeDistance;
        position = _camera.ScreenToWorldPoint(position);
        // The knob sits at the touch in the base's space, clamped to length distance, so the axis
        // never exceeds length 1.
        top.localPosition = Vector3.ClampMagnitude(bottom.InverseTransformPoint(position), distance);
        UpdateValue(top.localPosition);
    }

    public void Initialize()
    {
        axis = Vector3.zero;
        spBottom = bottom.gameObject.transform.position;
    }

    public void UpdateValue(Vector3 value)
    {
        // The two negations cancel: with distance 100 and the knob at (50, -30), XY gives (0.5,
        // -0.3, 0) and XZ gives (0.5, 0, -0.3).
        Vector3 axis = -value;
        axis /= distance;
        switch (this.direction)
        {
            case Direction.XY:
                this.axis = new Vector3(-axis.x, -axis.y, 0f);
                break;
            case Direction.XZ:
                this.axis = new Vector3(-axis.x, 0f, -axis.y);
                break;
        }
    }

    public enum Direction
    {
        XY,
        XZ,
    }
}
