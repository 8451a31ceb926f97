/*
 * Moves one board token of a player along that player's waypoint path and settles what happens
 * where it lands. Init must run first: it finds the child sprites and records the home position. A
 * click or a scripted call goes through OnClickOnToken, then StartMoving, then the forward
 * coroutine, which steps waypoint by waypoint and ends in OnStopMoving. OnStopMoving reports the
 * turn result to the owning PlayerScript and may send opponents' tokens home through OnGotKilled.
 * The flags isMovingToken and isMovingTokenToHome are shared by these coroutines: ValidatePos and
 * SetPos check them, and StopGame clears them to cut short a running move.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using System;

namespace Ludo2
{
    public class TokenScript : MonoBehaviour
    {
        /// <summary>
        /// Last path index: a token whose currentPos reaches 57 has finished, and CheckMovableToken
        /// never allows a roll that would go past it.
        /// </summary>
        public const int END_POS = 57;
        SpriteRenderer tokenSprite;
        SpriteRenderer activeTokenEffectSprite;
        Animator tokenActiveJumpEffectAnimator;

        /// <summary>
        /// Local position and scale of the animated token sprite as recorded in Init, so the win
        /// and safe animations can put it back afterwards.
        /// </summary>
        Vector3 animatorInitialPos, animatorInitialScale;
        bool canMoveThisToken;

        /// <summary>
        /// Path index of the token: 0 means at home, and n means standing on wayPoints[n - 1].
        /// ValidatePos and the forward loop both rely on this off-by-one mapping.
        /// </summary>
        [SerializeField]
        int currentPos;

        /// <summary>
        /// World position recorded at Init time, used as the home square and as the test for
        /// whether the token has left home.
        /// </summary>
        Vector3 initialPos;

        PlayerScript parentPlayerScript;

        int tokenId;

        /// <summary>
        /// Whether the token is on the extra quick-mode route; it is refreshed after every
        /// quick-mode step from the parent PlayerScript.
        /// </summary>
        bool _isTokenOnQuickModePath;
        public bool IsTokenQuickModePath()
        {
            return _isTokenOnQuickModePath;
        }

        public void SetTokenOnQuickModePath(bool isTrue)
        {
            _isTokenOnQuickModePath = isTrue;
        }

        public BoardColors? tokenColor_static;

       
        /// <summary>
        /// Must run before any other member is used, because SetLayer, ToggleMovableToken and the
        /// animations rely on the sprite references found here by child name ("Token" and its
        /// "ActiveTokenEffect").
        /// </summary>
        public void Init(PlayerScript tokenGroupScript, Sprite sprite, int tokenIdToAssign, BoardColors tokenColor)
        {
           
            tokenColor_static = tokenColor;
            this.tokenId = tokenIdToAssign;

            parentPlayerScript = tokenGroupScript;

            tokenSprite = transform.Find("Token").gameObject.GetComponent<SpriteRenderer>();
            tokenActiveJumpEffectAnimator = tokenSprite.GetComponent<Animator>();
            animatorInitialPos = tokenSprite.transform.localPosition;
            animatorInitialScale = tokenSprite.transform.localScale;

            activeTokenEffectSprite = tokenSprite.gameObject.transform.Find("ActiveTokenEffect").GetComponent<SpriteRenderer>();

            tokenSprite.sprite = sprite;

            // Read before any movement, so it holds the spawn spot that counts as home.
            initialPos = transform.position;

            SetLayer(10);
            ToggleMovableToken(false);
        }

        /// <summary>
        /// Marks the token as movable, or not, for this roll and returns the same answer. The step
        /// count is (int)diceNumber + 1, as in StartMoving.
        /// </summary>
        public bool CheckMovableToken(DiceNumber diceNumber)
        {
            // On a six a token may leave home or advance if it is at index 51 or lower (52 on the
            // quick-mode path). On a six, a token at 52 or beyond in normal mode falls through to
            // not movable.
            if (diceNumber == DiceNumber.SIX)
            {
                if (parentPlayerScript.isQuickMode() && _isTokenOnQuickModePath && currentPos <= 52)
                {
                    ToggleMovableToken(true);
                    return true;
                }
                else if (currentPos <= 51)
                {
                    ToggleMovableToken(true);
                    return true;
                }
            }
            else if (transform.position != initialPos)
            {
                // With any other roll, only a token already off its home square may move, and only
                // if it does not overshoot: from 54 a roll of 3 steps lands exactly on 57 and is
                // allowed, but 4 steps (58) is refused.
                if ((currentPos + ((int)diceNumber + 1)) <= END_POS)
                {
                    ToggleMovableToken(true);
                    return true;
                }
            }
            ToggleMovableToken(false);
            return false;
        }

        /// <summary>
        /// Shows or hides the highlight and sets the flag that IsActive returns, so OnClickOnToken
        /// depends on this having been set by CheckMovableToken.
        /// </summary>
        public void ToggleMovableToken(bool isShow)
        {
            canMoveThisToken = isShow;
            activeTokenEffectSprite.gameObject.SetActive(isShow);

            if (isShow)
            {
                ResetScale();
            }
        }

        public bool IsActive()
        {
            return canMoveThisToken;
        }

        /// <summary>
        /// isMoveThroughScript lets AI or network code move the token without the highlight or
        /// ownership check.
        /// </summary>
        public void OnClickOnToken(bool isMoveThroughScript = false)
        {
         
            Debug.Log("move Token calling");
            // The single | evaluates both operands; the move starts when the token is highlighted
            // and owned by the local player, or when it is forced by script.
            if ((IsActive() && GetParentScript().IsMe()) | isMoveThroughScript)
            {
                StartMoving();
                // Clears the highlight on all of this player's tokens, so no second token can be
                // clicked during the move.
                parentPlayerScript.ToggleMovableToken(false);
                // Only the local player's moves in online modes are sent to the server; local
                // games and moves that arrive from the server send nothing.
                if (GlobalGameManager.instance.GetMatchDetails().gameMode != GameMode.LOCAL && GlobalGameManager.instance.GetMatchDetails().gameMode != GameMode.LOCAL_PLAYER && parentPlayerScript.IsMe())
                {

                    SocketController.instance.SendTokenMoveEvent("active", tokenId);
                }
            }
        }

        /// <summary>
        /// Ignored while a forward move is already running, so repeated clicks cannot start
        /// overlapping coroutines.
        /// </summary>
        private void StartMoving()
        {
            if (!isMovingToken)
            {

                if (GetParentScript().IsMe())
                {
                    // The local player's choice is passed to AIManager together with the stats for
                    // the current roll, when stats exist.
                    MovableTokensData t = AIManager.instance.GetTokenStats(GetParentScript(), GetParentScript().GetDiceResult());
                    if (t != null)
                    {
                        AIManager.instance.LearnPlayerAction(t, this);
                    }
                }

                StartCoroutine(WaitAndMoveTokenForwardSide((int)GetParentScript().GetDiceResult() + 1));
            }
        }

        /// <summary>
        /// Moves the token one waypoint at a time and calls OnStopMoving only if the move was not
        /// cancelled. StopGame clears isMovingToken, after which the remaining iterations do
        /// nothing.
        /// </summary>
        IEnumerator WaitAndMoveTokenForwardSide(int stepsToMove)
        {
            GlobalGameManager.instance.tokenmoving = true;
            GameConstant.POS_VALIDATE_DELAY = 0.9f;
            // Leaving home always moves the token exactly one square, onto its first waypoint,
            // whatever the roll.
            if (currentPos == 0)
            {
                stepsToMove = 1;
            }
            bool isQuick = GetParentScript().isQuickMode();
            isMovingToken = true;
            WayPoint[] wayPoints;


            // The quick-mode route is used only when the token stands at index 52 and is flagged
            // as on that route; otherwise the normal path array is used.
            if (isQuick)
            {
                if (currentPos == 52 && _isTokenOnQuickModePath)
                {
                    wayPoints = GetParentScript().GetQickModeWayPoints();
                }
                else
                {
                    wayPoints = GetParentScript().GetWayPoint();
                }
            }
            else
            {
                wayPoints = GetParentScript().GetWayPoint();
            }

            for (int i = 0; i < stepsToMove; i++)
            {
               
                yield return new WaitForEndOfFrame();
                // The scale is set here and then replaced inside the step, so a step whose move is
                // skipped still leaves the token at this scale.
                transform.localScale = Vector3.one * 6.4f;
                if (isMovingToken)
                {
                    if (isQuick)
                    {
                        // Wraps the index to the start of the quick-mode array once its end is
                        // reached, so the next step goes to element 0.
                        if (currentPos == wayPoints.Length && _isTokenOnQuickModePath)
                        {
                            currentPos = 0;
                        }

                        if (currentPos >= 0 && currentPos < wayPoints.Length)
                        {
                            Vector3 targetPos = wayPoints[currentPos].pos;
                          
                            SoundManager.instance.PlaySound(Sounds.TokenMove);
                            transform.DOMove(targetPos, 0.14f);
                            transform.localScale = Vector3.one * 0.9f;
                            yield return new WaitForSeconds(0.14f);
                            currentPos++;
                        }
                        // Refreshed after each step, so the wrap test and CheckMovableToken see
                        // the route state of the latest square.
                        _isTokenOnQuickModePath = GetParentScript().IsStillOnQuickModePath();
                    }
                    else
                    {
                        if (currentPos >= 0 && currentPos < wayPoints.Length)
                        {
                            Vector3 targetPos = wayPoints[currentPos].pos;
                            // A square with a splash dot shows it, tinted in the moving token's
                            // colour; any colour other than blue, red or green gets the yellow
                            // tint.
                            if (wayPoints[currentPos].splash_dot != null)
                            {
                                wayPoints[currentPos].splash_dot.gameObject.SetActive(true);
                                if (tokenColor_static == BoardColors.BLUE)
                                {
                                    wayPoints[currentPos].splash_dot.color = new Color32(40, 175, 255, 255);//#28AFFF
                                }
                                else if (tokenColor_static == BoardColors.RED)
                                {
                                    wayPoints[currentPos].splash_dot.color = new Color32(235, 50, 56, 255);
                                }
                                else if (tokenColor_static == BoardColors.GREEN)
                                {
                                    wayPoints[currentPos].splash_dot.color = new Color32(138, 189, 69, 255);
                                }
                                else
                                {
                                    wayPoints[currentPos].splash_dot.color = new Color32(255, 241, 18, 255);//#FFF112
                                }
                            }
                            SoundManager.instance.PlaySound(Sounds.TokenMove);
                            transform.localScale = Vector3.one*1;
                            transform.DOMove(targetPos, 0.22f);
                            Debug.Log("transform scale = " + transform.localScale.x + transform.localScale.y + transform.localScale.z);
                            transform.DOScale(Vector3.one*1.15f, 0.14f);
                            yield return new WaitForSeconds(0.14f);
                            Debug.Log("transform scale = " + transform.localScale.x + transform.localScale.y + transform.localScale.z);
                            transform.DOScale(Vector3.one*0.9f, 0.22f);
                            yield return new WaitForSeconds(0.08f);
                            Debug.Log("transform scale = " + transform.localScale.x + transform.localScale.y + transform.localScale.z);
                            currentPos++;
                        }
                    }
                }
            }
            
            // The sorting layer comes from the square actually reached (wayPoints[currentPos -
            // 1]), then the landing is resolved after a short pause.
            if (isMovingToken)
            {
                SetLayer(wayPoints[currentPos - 1].layer);
                yield return new WaitForSeconds(0.10f);
                OnStopMoving();
            }
            else
                yield return new WaitForEndOfFrame();
            isMovingToken = false;
        }

        /// <summary>
        /// Walks the token backwards over every square it has passed at 0.03 s per square, updating
        /// currentPos on each one. It can be cut short by StopGame like the forward move.
        /// </summary>
        IEnumerator WaitAndMoveTokenAtHome()
        {
            Debug.Log("moving back posWhereTokenOut = "+ DateTime.Now);
            isMovingTokenToHome = true;
            SoundManager.instance.PlaySound(Sounds.TokenKill);
            WayPoint[] wayPoints = GetParentScript().GetWayPoint();

            // From index 5 this visits wayPoints[4] down to wayPoints[0], leaving currentPos at 0
            // by the end.
            for (int i = currentPos - 1; i >= 0; i--)
            {
                if (isMovingTokenToHome)
                {
                    currentPos = i;
                    Vector3 targetPos = wayPoints[i].pos;
                    transform.DOMove(targetPos, 0.02f);
                    yield return new WaitForSeconds(0.03f);
                }
            }
            if (isMovingTokenToHome)
            {
                Debug.Log("moving back Home = " + DateTime.Now);
                SetLayer(10);
                currentPos = 0;
                // In timer games the final tween back to the home square is skipped, although
                // currentPos is still reset to 0.
                if(!GlobalGameManager.instance.istimer_game)
                    transform.DOMove(initialPos, 0.02f);
                yield return new WaitForSeconds(0.02f);
                ResetScale();
            }
            else
                yield return new WaitForEndOfFrame();
            isMovingTokenToHome = false;
        }

        /// <summary>
        /// The flag check keeps one return-home coroutine per token, even if several kills report
        /// it.
        /// </summary>
        public void OnGotKilled()
        {
            if (!isMovingTokenToHome)
            {
                StartCoroutine(WaitAndMoveTokenAtHome());
            }
        }

        /// <summary>
        /// Hides the home-reach effects two seconds after OnStopMoving shows them in timer games.
        /// </summary>
        public IEnumerator desable_tocken_winanimation()
        {
            yield return new WaitForSeconds(2f);
            InGameManager.instance.home_partical_animnation.SetActive(false);
            InGameManager.instance.home_plus_point_animnation.SetActive(false);
            InGameManager.instance.home_plus_point_animnation.GetComponent<AudioSource>().Stop();
            
        }
        
        /// <summary>
        /// Resolves the landing square and always ends by calling OnTurnCompleted on the parent
        /// PlayerScript exactly once. The flags passed are (false, true) on finishing, (true,
        /// false) on a kill, and (false, false) otherwise.
        /// </summary>
        void OnStopMoving()
        {
            if (currentPos >= END_POS)
            {
                GetParentScript().OnTurnCompleted(false, true);
                SoundManager.instance.PlaySound(Sounds.TokenPass);
                InGameManager.instance.ShowTokenWinAnimation();
               
               if(GlobalGameManager.instance.istimer_game)
               {
                    InGameManager.instance.home_partical_animnation.SetActive(true);
                    InGameManager.instance.home_plus_point_animnation.SetActive(true);
                    InGameManager.instance.home_plus_point_animnation.GetComponent<Animator>().Play("animate");
                    InGameManager.instance.home_plus_point_animnation.GetComponent<AudioSource>().Play();
                    StartCoroutine(desable_tocken_winanimation());
                }
                return;
            }
            else if (currentPos < 52)
            {
                // Kills are checked only off safe squares and before the home lane; a safe square
                // plays its own sound and ends as a plain turn.
                if (!IsOnStopPoint())
                {
                    // Squares are compared by global index, so tokens of other players with
                    // different starting offsets meet on the same value.
                    TokenScript[] tokensThere = InGameManager.instance.GetTokensAtPos(GetGlobalPos());
                    int i = 0;

                    List<TokenScript> tokensToMove = new List<TokenScript>();

                    for (int j = 0; j < tokensThere.Length; j++)
                    {
                        if (tokensThere[j].GetParentScript() != GetParentScript())
                        {
                            tokensToMove.Add(tokensThere[j]);
                            i++;
                        }
                    }

                    Debug.LogError("killed token count = " + tokensToMove.Count + "TAOKEAN COUNTa = " + i);
                    // Exactly two opposing tokens on one square are left alone, like a block. One
                    // opposing token is killed, and three are cut down to the first one found.
                    if (tokensToMove.Count > 0 && tokensToMove.Count != 2)
                    {
                        //3 token kill not possible 
                        if (tokensToMove.Count == 3)
                        {                         
                            tokensToMove.RemoveAt(2);
                            tokensToMove.RemoveAt(1);
                        }
                        Debug.LogError("killed token count = " + tokensToMove.Count + "TAOKEAN COUNTa = " + i);
                        GetParentScript().OnTurnCompleted(true, false);
                        StartCoroutine(WaitAndShowKillingAnimation(tokenActiveJumpEffectAnimator.transform, tokensToMove, Camera.main.transform));
                        return;
                    }
                }
                else
                {
                    SoundManager.instance.PlaySound(Sounds.TokenSafeArea);
                }
            }

            // Reached on a safe square, in the home lane, on an empty square or when a pair of
            // opposing tokens blocks the capture.
            GetParentScript().OnTurnCompleted(false, false);
        }

        /// <summary>
        /// Turns the player-relative index into a shared board index in 1..52, or -1 when the token
        /// is at home or in its home lane.
        /// </summary>
        public int GetGlobalPos()
        {
            if (currentPos == 0 || currentPos > 51)
            {
                return -1;
            }

            int globalWayPointPos = currentPos + GetParentScript().GetGlobalValue();
            // With an offset of 13, index 50 gives 63, which wraps to 11.
            if (globalWayPointPos > 52)
            {
                globalWayPointPos -= 52;
            }

            return globalWayPointPos;
        }

        public int GetCurrentPos()
        {
            return currentPos;
        }

        public PlayerScript GetParentScript()
        {
            return parentPlayerScript;
        }

        /// <summary>
        /// The default of -10, or any negative value, means "use currentPos". Index 0 matches no
        /// case and so is not a stop point.
        /// </summary>
        public bool IsOnStopPoint(int pos=-10)
        {
            if (pos < 0)
            {
                pos = currentPos;
            }

            // Every home-lane index counts as safe, so no kill can happen there.
            if (pos > 51)
            {
                return true;
            }

            // These safe squares are counted on the player's own path, not on the global
            // numbering.
            switch (pos)
            {
                case 1:
                case 9:
                case 14:
                case 22:
                case 27:
                case 35:
                case 40:
                case 48:
                    return true;
            }

            return false;
        }

        public bool IsInHomeLane()
        {
            if (currentPos > 51)
            {
                return true;
            }

            return false;
        }

        public void ResetTurn()
        {
            ToggleMovableToken(false);
        }

        /// <summary>
        /// When the "tokennumber" preference is 2, a child of the highlight is drawn one step above
        /// the token; otherwise the highlight itself is drawn one step below it.
        /// </summary>
        public void SetLayer(int layerIndex)
        {
            tokenSprite.sortingOrder = layerIndex;
            if(PlayerPrefs.GetInt("tokennumber")==2)
                activeTokenEffectSprite.transform.GetChild(0).transform.GetComponent<SpriteRenderer>().sortingOrder = layerIndex+1;
            else                                                             
                activeTokenEffectSprite.sortingOrder = layerIndex-1;
        }

        public int Getlayer()
        {
            if (tokenSprite == null)
            {
                return (0);
            }
            return tokenSprite.sortingOrder;
        }

        /// <summary>
        /// Ignored while the token is returning home, so outside repositioning cannot fight that
        /// coroutine's tweens.
        /// </summary>
        public void SetPos(Vector3 pos)
        {
            if (!isMovingTokenToHome)
            {
                transform.DOMove(pos, 0.2f);
            }
        }

        public void SetScale(float scale)
        {
            transform.DOScale(scale, 0.2f).SetEase(Ease.OutBack);
        }

        public void ResetScale()
        {
            transform.DOScale(1, 0.2f).SetEase(Ease.OutBack);
        }

        /// <summary>
        /// Set and cleared by the movement coroutines; StopGame clears both to cancel them.
        /// </summary>
        bool isMovingToken, isMovingTokenToHome;

        public bool IsTokenMoving()
        {
            if (isMovingToken || isMovingTokenToHome)
                return true;
            return false;
        }

        /// <summary>
        /// Snaps the token to an index sent from outside without animation. It does nothing while
        /// any move is running, so a running animation is never overwritten.
        /// </summary>
        public void ValidatePos(int updatedPos)
        {
            if (IsTokenMoving())
            {
                return;
            }

            if (currentPos != updatedPos)
            {
                currentPos = updatedPos;
                // Zero or negative values put the token back on its home square, with negatives
                // stored as 0.
                if (currentPos <= 0)
                {
                    if (currentPos < 0)
                    {
                        currentPos = 0;
                    }

                    transform.position = initialPos;
                    ResetScale();
                }
                else
                {
                    WayPoint[] wayPoints = GetParentScript().GetWayPoint();
                    // Index n is drawn on wayPoints[n - 1]; an index past the array end changes
                    // currentPos but leaves the token where it is.
                    if (currentPos >= 0 && currentPos - 1 < wayPoints.Length)
                    {
                        transform.position = wayPoints[currentPos - 1].pos;
                        SetLayer(wayPoints[currentPos - 1].layer);                    
                    }
                }
            }
        }

        /// <summary>
        /// Cancels running moves: the coroutines see the cleared flags, skip their remaining steps
        /// and skip their landing handling.
        /// </summary>
        public void StopGame()
        {
            isMovingToken = isMovingTokenToHome = false;
        }

        /// <summary>
        /// Puts the token far outside the view and marks it as at home for a player who left the
        /// match.
        /// </summary>
        public void OnPlayerLeft()
        {
            transform.position = Vector3.one * 1000;
            currentPos = 0;
        }

        /// <summary>
        /// Every killed token starts its own return-home coroutine through OnGotKilled. The flag is
        /// cleared first so the guard in OnGotKilled lets the coroutine start.
        /// </summary>
        IEnumerator WaitAndShowKillingAnimation(Transform objectToAnimate, List<TokenScript> killedToken, Transform camTransform)
        {
            for(int i = 0; i<killedToken.Count; i++)
            {
                killedToken[i].isMovingTokenToHome = true;
            }
          
            for (int i = 0; i < killedToken.Count; i++)
            {
                killedToken[i].isMovingTokenToHome = false;
                killedToken[i].OnGotKilled();
            }
            yield return new WaitForSeconds(0f);
        }

        /// <summary>
        /// Shakes the camera for one second while the object grows to 1.3 times its scale and back,
        /// spinning 1080 degrees (three turns) around its local Y axis. Afterwards it restores the
        /// animated sprite to the transform recorded in Init.
        /// </summary>
        IEnumerator WaitAndShowWinAnimation(Transform objectToAnimate,Transform camTransform)
        {
            float duratrion = 1;
            Vector3 initialScale = objectToAnimate.localScale;
            camTransform.DOShakePosition(duratrion, 0.1f, 10,50);
            objectToAnimate.DOScale(initialScale *1.3f, duratrion/2);
            objectToAnimate.DORotate(Vector3.up*1080, duratrion,RotateMode.LocalAxisAdd);
            yield return new WaitForSeconds(duratrion/2);
            objectToAnimate.DOScale(initialScale, duratrion/2);
            yield return new WaitForSeconds(duratrion/2);
            tokenActiveJumpEffectAnimator.transform.localScale = animatorInitialScale;
            tokenActiveJumpEffectAnimator.transform.localPosition = animatorInitialPos;
        }

        IEnumerator WaitAndShowSafeAnimation(Transform objectToAnimate)
        {
            float duratrion = 1;
            Vector3 initialScale = objectToAnimate.localScale;
            // Pulses the object by 40% of its starting scale for one second, then restores the
            // animated sprite's recorded transform.
            objectToAnimate.DOPunchScale(initialScale*0.4f, duratrion, 10, 0.2f);
            yield return new WaitForEndOfFrame();
            yield return new WaitForSeconds(duratrion);
            tokenActiveJumpEffectAnimator.transform.localScale = animatorInitialScale;
            tokenActiveJumpEffectAnimator.transform.localPosition = animatorInitialPos;
        }
             
    }
}
