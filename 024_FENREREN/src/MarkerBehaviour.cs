/*
 * Swaps a marker's mesh between Idle and Hover as a hoverable entity raises hover events, and
 * pauses any attached UITweener while hovered.
 */
using RENSAREN.Client.Interfaces.Visualization.Agents;
using UnityEngine;

public class MarkerBehaviour : MonoBehaviour
{
    private IHoverableEntity mEntity;

    public Mesh Idle;
    public Mesh Hover;

    public void RegisterForHover(IHoverableEntity entity)
    {
        mEntity         = entity;
        mEntity.OnHoverEnter += ToggleHover;
        mEntity.OnHoverLeave += ToggleIdle;

        // Applies the hover state at once when registration happens while the entity is already
        // hovered.
        if (mEntity.Hovered)
        {
            ToggleHover();
        }
    }

    public void ToggleHover()
    {
        this.GetComponent<MeshFilter>().mesh = Hover;

        var     tw = GetComponent<UITweener>();
        if (tw == null) return;

        tw.enabled       = false;
        // Resets scale to one once the tweener stops.
        transform.localScale = Vector3.one;
    }

    public void ToggleIdle()
    {
        this.GetComponent<MeshFilter>().mesh = Idle;

        var tw = GetComponent<UITweener>();
        if (tw == null) return;

        tw.enabled = true;
    }

    public void OnDestroy()
    {
        // There is nothing to unsubscribe if RegisterForHover was never called.
        if (mEntity == null) return;

        mEntity.OnHoverEnter -= ToggleHover;
        mEntity.OnHoverLeave -= ToggleIdle;
    }
}
