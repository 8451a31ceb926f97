/*
 * Slides a UI object into or out of view with DOTween, scales it, or simply toggles it active,
 * depending on animationDirection. Animate picks the entry or exit path. The entry path offsets
 * the object by a fixed distance and tweens it back to where it started. The exit path tweens it
 * away from its current place and leaves it there.
 */
using System;
using UnityEngine.Serialization;
using UnityEngine;
using DG.Tweening;
using Random = UnityEngine.Random;
using Ludo2;

public class AnimatableObject : MonoBehaviour
{
    public AnimationDirection animationDirection = AnimationDirection.LEFT;
    /// <summary>
    /// This is the offset in local units applied along x or y for the slide directions; for
    /// example, LEFT starts a panel resting at x = 0 from x = -1000.
    /// </summary>
    private const float ANIMATION_DISTANCE = 1000f;

    private Ease IN_ANIMATION_TYPE = Ease.InBack;

    private Ease OUT_ANIMATION_TYPE = Ease.OutBack;

    /// <summary>
    /// Passing true runs the entry animation and false runs the exit animation.
    /// </summary>
    public void Animate(bool isShowStartAnimation)
    {
        if (isShowStartAnimation)
            ShowComeAnimation();
        else
            ShowOutAnimation();
    }

    public void ShowComeAnimation()
    {
        if (animationDirection == AnimationDirection.HIDE)
        {
            gameObject.SetActive(true);
        }
        else
        {
            // setLocation becomes the off-screen start, while currLocation keeps the resting
            // position that the tween returns to.
            Vector3 setLocation = transform.localPosition;
            Vector3 currLocation = setLocation;

            switch (animationDirection)
            {
                case AnimationDirection.LEFT:
                    setLocation.x += -ANIMATION_DISTANCE;
                    break;
                case AnimationDirection.RIGHT:
                    setLocation.x += ANIMATION_DISTANCE;
                    break;
                case AnimationDirection.TOP:
                    setLocation.y += ANIMATION_DISTANCE;
                    break;
                case AnimationDirection.BOTTOM:
                    setLocation.y += -ANIMATION_DISTANCE;
                    break;
                case AnimationDirection.SCALE:
                    // For SCALE, setLocation holds the target scale rather than a position, and
                    // the scale is zeroed first so the tween grows from nothing.
                    setLocation = transform.localScale;
                    transform.localScale = Vector3.zero;
                    break;
                default:
                    break;
            }

            if (animationDirection == AnimationDirection.SCALE)
            {
                transform.DOScale(setLocation, .5f).SetEase(OUT_ANIMATION_TYPE);
            }
            else
            {
                // Jumping to the offset first is what makes the tween appear to come in; 0.8 is
                // the overshoot passed to the OutBack ease.
                transform.localPosition = (setLocation);
                transform.DOLocalMove(currLocation, .5f).SetEase(OUT_ANIMATION_TYPE, .8f);
            }
        }
    }


    public void ShowOutAnimation()
    {
        if (animationDirection == AnimationDirection.HIDE)
        {
            gameObject.SetActive(false);
        }
        else
        {
            // The exit tween leaves the object displaced by the distance; nothing here restores
            // its resting position.
            Vector3 previousPosition = transform.localPosition;

            switch (animationDirection)
            {
                case AnimationDirection.LEFT:
                    previousPosition.x += -ANIMATION_DISTANCE;
                    break;
                case AnimationDirection.RIGHT:
                    previousPosition.x += ANIMATION_DISTANCE;
                    break;
                case AnimationDirection.TOP:
                    previousPosition.y += ANIMATION_DISTANCE;
                    break;
                case AnimationDirection.BOTTOM:
                    previousPosition.y += -ANIMATION_DISTANCE;
                    break;
                case AnimationDirection.SCALE:
                    // This value is not used, because SCALE tweens straight to zero scale below.
                    previousPosition = Vector3.zero;
                    break;
                default:
                    break;
            }

            if (animationDirection == AnimationDirection.SCALE)
            {
                // Exit tweens run 0.4 s against 0.5 s for entry and use InBack, which pulls back
                // slightly before moving away.
                transform.DOScale(Vector3.zero, .4f).SetEase(IN_ANIMATION_TYPE);
            }
            else
            {
                transform.DOLocalMove(previousPosition, .4f).SetEase(IN_ANIMATION_TYPE, .8f);
            }
        }
    }
}
