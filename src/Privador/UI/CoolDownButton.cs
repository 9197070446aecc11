/*
 * Turns a UI button into a cooldown button: StartCoolDown makes it non-interactable, shows a
 * filler overlay and counts down until a timer kept by UIHelper for this component reports no time
 * left. Start builds the filler (a Resources prefab if none is assigned), stretches it over the
 * button, then caches its Image and its "Timer" child Text. While a cooldown runs, Update polls
 * the remaining time each frame to drive the fill and the text, and restores the button when time
 * is up. Start must have run before StartCoolDown, because the button is looked up there.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Privador.UI
{
    public class CoolDownButton : MonoBehaviour
    {
        
#pragma warning disable 649
        [SerializeField]
        private GameObject _filler;
#pragma warning restore 649
        
        
#pragma warning disable 649
        [SerializeField]
        private float _coolDownTime = 1;
#pragma warning restore 649
        
        
#pragma warning disable 649
        [SerializeField]
        private bool _showFiller = true;
#pragma warning restore 649
        
        
#pragma warning disable 649
        [SerializeField]
        private bool _showTimer = true;
#pragma warning restore 649
        
        private Image _fillerImage;
        private Text _countDownText;
        private bool _coolDownStarted;
        private Button _button;
        

        /// <summary>
        /// GetFiller runs first so that _filler exists before its Image and "Timer" child are read
        /// below.
        /// </summary>
        private void Start()
        {
            this.GetFiller();

            this._button = this.GetComponent<Button>();

            this._fillerImage = this._filler.GetComponent<Image>();
            if (this._fillerImage != null)
            {
                this._fillerImage.enabled = this._showFiller;
            }

            // The filler needs a child named "Timer" that has a Text component.
            this._countDownText = this._filler.transform.Find("Timer").GetComponent<Text>();
            if (this._countDownText != null)
            {
                this._countDownText.gameObject.SetActive(this._showTimer);
            }
        }


        /// <summary>
        /// On the first enable this runs before Start, so _button is still null and the check is
        /// skipped. Later re-enables during a cooldown lock the button again.
        /// </summary>
        private void OnEnable()
        {
            if (this._button != null)
            {
                float timeLeft = UIHelper.Instance.GetTimeLeft(this);
                if (timeLeft > 0)
                {
                    UIUtil.SetInteractability(this._button, false);
                }
            }
        }


        private void GetFiller()
        {
            if (this._filler == null)
            {
                this._filler = Instantiate(Resources.Load("Other/CoolDownFiller"), this.transform.position, Quaternion.identity) as GameObject;
            }

            this._filler.transform.SetParent(this.transform);
            RectTransform fillerTransform = this._filler.GetComponent<RectTransform>();
            UIUtil.SetDefaultScale(fillerTransform);
            // With anchors spanning (0,0) to (1,1) and a zero sizeDelta, the filler's rect matches
            // the button's.
            UIUtil.SetPivotAndAnhors(fillerTransform, new Vector2(0.5f, 0.5f), Vector2.zero, Vector2.one);
            fillerTransform.sizeDelta = new Vector2(0, 0);
            // As the last sibling it is drawn over the button's other children. It stays hidden
            // until a cooldown starts.
            this._filler.transform.SetAsLastSibling();
            this._filler.SetActive(false);
        }


        public void StartCoolDown()
        {
            // Rejecting a zero cooldown also keeps Update from dividing by zero.
            if (this._button == null || this._coolDownTime <= 0f)
            {
                return;
            }
            
            this._coolDownStarted = true;
            UIUtil.SetInteractability(this._button, false);
            this._filler.SetActive(true);
            UIHelper.Instance.StartTimer(this._coolDownTime, this);
        }


        private void Update()
        {
            if (!this._coolDownStarted)
            {
                return;
            }

            float timeLeft = UIHelper.Instance.GetTimeLeft(this);
            if (timeLeft <= 0)
            {
                this._coolDownStarted = false;
                UIUtil.SetInteractability(this._button, true);
                this._filler.SetActive(false);
            }

            if (this._fillerImage && this._fillerImage.enabled)
            {
                // Example: with a 3 s cooldown and 1.2 s left, fillAmount is 0.4, so the overlay
                // shrinks toward empty.
                this._fillerImage.fillAmount = timeLeft / this._coolDownTime;
            }

            if (this._countDownText && this._countDownText.gameObject.activeSelf)
            {
                // The "00" format rounds to whole seconds with two digits, so 2.6 s shows "03".
                this._countDownText.text = timeLeft.ToString("00");
            }
        }
        
    }

}
