/*
 * Plays short pooled trail effects that fly from a source object to a destination on the combat
 * canvas. Each trail type draws from one of three serialized pools of GameObjects, and a trail
 * counts as free while it is inactive. PerformTrailEffect picks a free trail, maps the source into
 * the canvas's local space and tweens it to a destination chosen by type. When the tweens finish
 * it deactivates the trail, which returns it to the pool. Every trail is hidden on awake, enable
 * and disable, so the pools start out fully free.
 */
using DG.Tweening;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

using Soldalio.Framework;
using Soldalio.Framework.Logging;

public class BattleTrailEffectManager : PFBehaviour
{
    /// <summary>
    /// Ice, Fire and EnemyAttack have no explicit values, so they follow ManaGained as 4, 5 and 6.
    /// </summary>
    public enum TrailType
    {

        None = 0,

        Attack = 1,

        AOE = 2,

        ManaGained = 3,
        
        Ice,
        
        Fire,
        
        EnemyAttack,
    }

    /// <summary>
    /// Both endpoints of a trail are converted into this rect's local space, and a trail's
    /// localPosition is set in that space.
    /// </summary>
    [SerializeField] private RectTransform _combatCanvasRectTransform;
    [SerializeField] private Camera _combatCanvasCamera;
    /// <summary>
    /// Used to project the source position for every trail type except EnemyAttack, whose source is
    /// projected with the combat canvas camera.
    /// </summary>
    [SerializeField] private Camera _diceCamera;

    [Header("Trails")]
    [SerializeField] GameObject[] _attackTrails;
    [SerializeField] GameObject[] _aoeTrails;
    [SerializeField] GameObject[] _manaGainedTrails;

    [Header("Target Positions")]
    [SerializeField] Transform _manaGainedTarget;

    #region   /// ~~~~~~~~~~~~~~~~~~~~   MonoBehaviour Methods   ~~~~~~~~~~~~~~~~~~~~   ///

    /// <summary>
    /// Deactivating here matters because FetchAvailableTrail treats only inactive trails as
    /// available.
    /// </summary>
    protected override void OnAwake()
    {
        base.OnAwake();

        this.HideAllTrails();
    }

    private void OnEnable()
    {
        this.HideAllTrails();
    }

    void OnDisable()
    {
        this.HideAllTrails();
    }

    #endregion

    /// <summary>
    /// If the type is None or its pool has no inactive trail, FetchAvailableTrail returns null and
    /// only an error is logged.
    /// </summary>
    public void PerformTrailEffect(TrailType trailType, float duration, Transform source, Transform target)
    {
        Vector2 targetPos = Vector2.zero;

        GameObject trail = this.FetchAvailableTrail(trailType);

        if (source != null && trail != null)
        {
            Vector2 localPoint = Vector2.zero;

			Vector2 screenPoint = Vector2.zero;
			
			var ease = Ease.InOutExpo;
			
            if (trailType != TrailType.EnemyAttack)
            {
            	screenPoint = RectTransformUtility.WorldToScreenPoint(_diceCamera,  source.position);
            }
            else
            {
                screenPoint = RectTransformUtility.WorldToScreenPoint(_combatCanvasCamera,  source.position);
            }
			
            // For example, a die at a world position is first projected to pixels, then mapped to
            // the point in the canvas rect that matches those pixels.
            RectTransformUtility.ScreenPointToLocalPointInRectangle(_combatCanvasRectTransform, screenPoint, _combatCanvasCamera, out localPoint);

            switch (trailType)
            {
                case TrailType.Attack:
                case TrailType.AOE:
                case TrailType.Ice:
                case TrailType.Fire:
                    // Without a target the error is logged but the trail still plays, and
                    // targetPos stays Vector2.zero.
                    if (target != null)
                    {
                        screenPoint = RectTransformUtility.WorldToScreenPoint(_combatCanvasCamera, target.position);
                        RectTransformUtility.ScreenPointToLocalPointInRectangle(_combatCanvasRectTransform, screenPoint, _combatCanvasCamera, out targetPos);
                    }
                    else
                    {
                        LogError("A trail target is needed in order to target another object using the trail type of : {0}", trailType.ToString());
                    }
                    break;
                case TrailType.ManaGained:
                    targetPos = _manaGainedTarget.localPosition;  
                    break;
                    
                case TrailType.EnemyAttack:
                    ease = Ease.OutExpo;
                    
                    //target always the SP bar
                    targetPos = _manaGainedTarget.localPosition;
                    break; 
            }

            Transform trailTransform = trail.transform;
            trail.SetActive(true);
            trailTransform.localPosition = localPoint;
            // The second tween moves the trail to the position it already has, so it holds still
            // for another duration before it is deactivated and freed.
            trailTransform.DOLocalMove(targetPos, duration).SetEase(ease).OnComplete(() =>
                {
                    trailTransform.DOLocalMove(trailTransform.localPosition, duration).OnComplete(() =>
                        {
                            trail.SetActive(false);
                        });                    
                });
        }
        else
        {
            LogError("Source object and/or trail were null when attempting to Display a battle effect object!");
        }
    }

    /// <summary>
    /// Attempts to find an inactive trail object in the list determined by the trail type that was provided.
    /// </summary>
    /// <param name="trailType">The TrailType used to determine which List to search through to find an available trail object.</param>
    /// <returns>A GameObject if an inactive trail was found to use or null if no trail was available or a valid type was not found.</returns>
    GameObject FetchAvailableTrail(TrailType trailType)
    {
        GameObject[] trailList = null;
        GameObject trail = null;

        switch (trailType)
        {
            case TrailType.Attack:
            case TrailType.Fire:
            case TrailType.EnemyAttack:
                trailList = this._attackTrails;
                break;
            case TrailType.AOE:
                trailList = this._aoeTrails;
                break;
            case TrailType.ManaGained:
            case TrailType.Ice:
                trailList = this._manaGainedTrails;
                break;
        }

        if (trailList != null)
        {
            // Returns null when every trail in the pool is active.
            trail =  trailList.FirstOrDefault((t) => !t.activeSelf);
        }

        return trail;
    }

    private void HideAllTrails()
    {
        foreach (GameObject trail in this._attackTrails)
        {
            trail.SetActive(false);
        }

        foreach (GameObject trail in this._aoeTrails)
        {
            trail.SetActive(false);
        }

        foreach (GameObject trail in this._manaGainedTrails)
        {
            trail.SetActive(false);
        }
    }
}
