// Stand-in for the ripple screen effect that a camera's renderer draws: no renderer is rebuilt, so it only
// records where on the screen (in viewport coordinates) the last ripple started.
using UnityEngine;

public class RippleEffect : MonoBehaviour
{
    public Vector2 lastPosition;

    public void Emit(Vector2 position)
    {
        lastPosition = position;
    }
}
