/*
 * Animates the calendar strip shown while game days advance: a ring of CalendarEntry tiles slides
 * left by one tile for each date change. The newly active day grows to the selected size while the
 * previous one shrinks. BringIn locks input and lays out the tiles starting from yesterday, and
 * game advancing begins once the bring-in transition completes. DateChanged only moves a target
 * index, and Update chases it one tween step at a time. After each step it recycles the leftmost
 * tile to the right end and resumes advancing. After Finish, Update lets the last step end, then
 * dismisses after 0.3 seconds and unlocks input.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class CalendarDisplay : BasePanel
{
    public Newspaper newsPaper;

    [SerializeField]
    private float _dayLength = 0.25f;

    [SerializeField]
    private CalendarEntry[] _entries;
    [SerializeField]
    private Text _monthText;
    [SerializeField]
    public Tweener.Type _tweenType;

    /// <summary>
    /// Ring indices into _entries: _activeIndex is the enlarged tile, _lastActiveIndex is the one
    /// shrinking during a tween, and _targetIndex is the tile the latest date change points to. All
    /// three start at 1, so entry 0 is yesterday and entry 1 is today.
    /// </summary>
    private int _lastActiveIndex = 1;
    private int _activeIndex = 1;
    private int _targetIndex = 1;
    private DateTime _displayDate;
    private DateTime _currentDate;
    private bool _tweening;
    public RectTransform _calendarContainer;
    private float _tweenProgress;
    private float _tweenDuration;
    private float _contWidth;
    private float _contHeight;
    private float _standardHeight;
    private float _selectedHeight;
    private float _standardWidth;
    private float _selectedWidth;
    private bool _readyForExit;
    private bool _exiting;
    /// <summary>
    /// Static flag, true from BringIn until the dismissal completes.
    /// </summary>
    public static bool _isActive;
    /// <summary>
    /// Eased progress from the previous frame. Tiles are moved by the difference each frame rather
    /// than positioned absolutely.
    /// </summary>
    private float _lastTweenProgress;

    /// <summary>
    /// The handler is attached only while the panel is enabled, so a disabled calendar ignores date
    /// changes.
    /// </summary>
    private void OnEnable()
    {
        DateManager.DateChanged += this.DateChanged;
    }

    private void OnDisable()
    {
        DateManager.DateChanged -= this.DateChanged;
    }

    public override void BringIn(bool calledByManager)
    {
        CalendarDisplay._isActive = true;
        base.BringIn(calledByManager);

        if (calledByManager)
        {
            UIManager.Instance.LockInput();

            // Tile sizes come from the container. The standard width is 1/5.25 of the container
            // width and the selected width is 1.25 times that, so four standard tiles plus one
            // selected tile exactly fill it. For example, a width of 1050 gives 200 and 250.
            // Heights are 75% and 100% of the container height.
            this._contWidth = this._calendarContainer.rect.width;
            this._contHeight = this._calendarContainer.sizeDelta.y;
            this._standardHeight = this._contHeight * 0.75f;
            this._selectedHeight = this._contHeight;
            this._standardWidth = this._contWidth / 5.25f;
            this._selectedWidth = this._standardWidth * 1.25f;

            this._lastActiveIndex = 1;
            this._activeIndex = 1;
            this._targetIndex = 1;
            this._tweenProgress = 0f;
            this._tweenDuration = 0f;

            this._readyForExit = false;
            this._exiting = false;

            float posX = 0f;
            DateTime date = DateManager.GetDate();

            _monthText.text = date.ToString("MMMM yyyy");

            // Starting one day back makes entry 0 yesterday and the active entry 1 today.
            date = date.AddDays(-1);

            // Tiles are laid out left to right with no gaps. Only the active index gets the
            // selected size, and each tile advances posX by its own width.
            for (int i = 0; i < this._entries.Length; i++)
            {
                if (i != this._activeIndex)
                {
                    this._entries[i].SetPosition(new Vector2(posX, 0f));
                    this._entries[i].SetSize(new Vector2(this._standardWidth, this._standardHeight));
                    posX += this._standardWidth;
                }
                else
                {
                    this._entries[i].SetPosition(new Vector2(posX, 0f));
                    this._entries[i].SetSize(new Vector2(this._selectedWidth, this._selectedHeight));
                    posX += this._selectedWidth;
                }
                this._entries[i].SetDate(date);

                date = date.AddDays(1);

            }
        }
    }

    /// <summary>
    /// Game advancing starts only after the bring-in animation has finished.
    /// </summary>
    public override void BringInCompleteEvent()
    {
        base.BringInCompleteEvent();
        GameController.Instance.Advance();
    }

    /// <summary>
    /// Exit happens later in Update, once the active tile has caught up with the target.
    /// </summary>
    public void Finish()
    {
        this._readyForExit = true;
    }

    /// <summary>
    /// Advances the target by one with wraparound. An error is logged when the target runs more
    /// than one step ahead of the active index or a tween is still playing. The step is still
    /// recorded, so Update plays the steps one after another.
    /// </summary>
    private void DateChanged()
    {
        this._targetIndex++;
        if (this._targetIndex >= this._entries.Length)
        {
            this._targetIndex = 0;
        }
        if (this._targetIndex > (this._activeIndex + 1) || this._tweening)
        {
            Debug.LogError("Skipped an anim");
        }
    }

    public override void Update()
    {
        if (this.IsActive() && !this._exiting)
        {
            // Any mouse press while the calendar is showing asks GameController to halt advancing.
            if (Input.GetMouseButtonDown(0))
            {
                GameController.Instance.HaltAdvance();
            }
            if (this._tweening)
            {
                this._tweenDuration += Time.deltaTime;
                // Elapsed time is clamped to _dayLength, which also ends the tween, so the last
                // frame of a step lands exactly at progress 1.
                if (this._tweenDuration > this._dayLength)
                {
                    this._tweenDuration = this._dayLength;
                    this._tweening = false;
                }
                // Eases elapsed time into a 0 to 1 progress value over _dayLength using
                // _tweenType.
                this._tweenProgress = Tweener.Tween(this._tweenType, this._tweenDuration, 0f, 1f, this._dayLength, 0f, 0f);

                for (int i = 0; i < this._entries.Length; i++)
                {
                    if (i == this._activeIndex)
                    {
                        // The active tile moves left by the progress delta times the selected
                        // width and grows from standard to selected size. Other tiles move by the
                        // delta times the standard width, and the previous active tile shrinks
                        // back. Across a full step the deltas sum to 1, so a standard tile moves
                        // one whole standard width, for example 200.
                        this._entries[i].Move(new Vector2(((this._tweenProgress - _lastTweenProgress) * -this._selectedWidth), 0f));
                        this._entries[i].SetSize(new Vector2(_standardWidth + (_selectedWidth - _standardWidth) * this._tweenProgress,
                                                             _standardHeight + (_selectedHeight - _standardHeight) * this._tweenProgress));
                    }
                    else
                    {
                        if (i == this._lastActiveIndex)
                        {
                            this._entries[i].SetSize(new Vector2(_standardWidth + (_selectedWidth - _standardWidth) * (1f - this._tweenProgress), 
                                                                 _standardHeight + (_selectedHeight - _standardHeight) * (1f - this._tweenProgress)));
                        }
                        this._entries[i].Move(new Vector2(((this._tweenProgress - this._lastTweenProgress) * -this._standardWidth), 0f));
                    }
                }

                this._lastTweenProgress = this._tweenProgress;

                if (!this._tweening)
                {
                    // The tile two places behind the new active one, wrapping around, is recycled.
                    // It goes one standard width right of the tile before it in the ring, and
                    // takes that tile's date plus one day. For example, with six entries and
                    // active 2, tile 0 goes after tile 5.
                    int nextRemoveIndex = this._activeIndex - 2;
                    if (nextRemoveIndex < 0)
                    {
                        nextRemoveIndex += this._entries.Length;
                    }

                    int checkIndex = nextRemoveIndex -1;
                    if (checkIndex < 0)
                    {
                        checkIndex += this._entries.Length;
                    }


                    this._entries[nextRemoveIndex].SetPosition(new Vector2(this._entries[checkIndex].GetPosition().x + this._standardWidth, 0f));
                    this._entries[nextRemoveIndex].SetDate(this._entries[checkIndex]._date.AddDays(1));

                    // Advancing is resumed after every completed step.
                    GameController.Instance.ResumeAdvance();

                    DateTime date = DateManager.GetDate();

                    // Logs an error when the active tile's date differs from the game's current
                    // date.
                    if (this._entries[this._activeIndex]._date.Date != date.Date)
                    {
                        Debug.LogError("El Problemo");
                    }

                    _monthText.text = date.ToString("MMMM yyyy");

                    return;
                }
            }
            else
            {
                // When idle and behind the target, one step starts: the active index moves forward
                // with wraparound and all tween counters reset.
                if (this._targetIndex != this._activeIndex)
                {
                    this._lastActiveIndex = this._activeIndex;
                    this._activeIndex++;
                    if (this._activeIndex >= this._entries.Length)
                    {
                        this._activeIndex -= this._entries.Length;
                    }
                    this._tweening = true;
                    this._tweenProgress = 0f;
                    this._lastTweenProgress = 0f;
                    this._tweenDuration = 0f;
                }
                else if (this._readyForExit)
                {
                    this._exiting = true;
                    StartCoroutine(Exit());
                }
            }
        }
    }

    /// <summary>
    /// Waits 0.3 seconds, dismisses the panel, then unlocks the input locked in BringIn.
    /// </summary>
    private IEnumerator Exit()
    {
        yield return new WaitForSeconds(0.3f);
        this.Dismiss();

        UIManager.Instance.UnlockInput();
    }

    /// <summary>
    /// Clears the static active flag and any pending _awaitingRating, then shows the next
    /// ticker-tape message.
    /// </summary>
    public override void DismissCompleteEvent()
    {
        base.DismissCompleteEvent();
        CalendarDisplay._isActive = false;
        if (GameController.Instance._awaitingRating)
        {
            GameController.Instance._awaitingRating = false;
        }
        TickerTapeList.ShowNextMessage();
    }

    void RatingCallback()
    {
        TickerTapeList.ShowNextMessage();
    }
}
