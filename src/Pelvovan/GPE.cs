/*
 * Base for clickable elements. Pointer events switch ThemeAuto between its NORMAL, HOVER and
 * PRESSED colours. A click or a keyboard shortcut calls DoClick, which runs the virtual
 * DoClickSpecifiqueGPE that subclasses override. When a UI Button sits on the object, its onClick
 * listener is the only path for clicks, and pointer clicks that carry event data are ignored. When
 * couroutineDoClickActivee is set, the action runs in a coroutine on moteur, guarded by a flag
 * shared by every GPE.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using TMPro;

namespace Pelvovan
{
    public class GPE : PelvovanMainClass, IPointerEnterHandler, IPointerExitHandler, IPointerDownHandler, IPointerUpHandler, IPointerClickHandler
    {
        /// <summary>
        /// KeyCode.None turns off both the shortcut and its label. Return also accepts keypad
        /// Enter.
        /// </summary>
        public KeyCode raccourciKeyCode;

        private GameObject textePrefRaccourci;
        private GameObject goTexteRaccourci;
        private ThemeAuto themeAuto;
        /// <summary>
        /// When true, clicks go through the throttled coroutine instead of running directly.
        /// </summary>
        protected bool couroutineDoClickActivee = false;
        /// <summary>
        /// Static, so it is shared by every GPE. A throttled click on any element blocks throttled
        /// clicks on all of them until the flag clears.
        /// </summary>
        protected static bool couroutineDoClickEnCours = false;
        /// <summary>
        /// Keeps repeated initialisation from stacking onClick listeners, which would run the
        /// action several times per click.
        /// </summary>
        private bool ecouteurBoutonAjoute = false;

        override protected void InitialisationOnRuntime()
        {
            textePrefRaccourci = moteur.gestionScene.textePrefRaccourci;
        }

        public override void InitialisationOnCommandInEditorOrOnRuntime()
        {
            var bt = gameObject.GetComponent<Button>();
            if (bt != null)
            {
                bt.enabled = true;
                bt.interactable = true;
                bt.transition = Selectable.Transition.ColorTint;
                // The Button click is routed through OnPointerClick with null event data, so
                // overrides must accept null. The listener is added once, whatever the number of
                // initialisations.
                if (!ecouteurBoutonAjoute)
                {
                    bt.onClick.AddListener(() => { OnPointerClick(null); });
                    ecouteurBoutonAjoute = true;
                }
            }
            // Every pointer handler and OnPointerClick dereference themeAuto. A missing component
            // is only logged here.
            themeAuto = gameObject.GetComponent<ThemeAuto>();
            if (themeAuto == null)
            {
                Debug.LogError(new System.Exception("Composant themeAuto manquant dans le gameObject"), gameObject);
            }
        }

        public void OnPointerEnter(PointerEventData eventData)
        {
            themeAuto.UpdateCouleur(ThemeSetting.EtatObjet.HOVER);
        }

        public void OnPointerExit(PointerEventData eventData)
        {
            themeAuto.UpdateCouleur(ThemeSetting.EtatObjet.NORMAL);
        }

        public void OnPointerDown(PointerEventData eventData)
        {
            themeAuto.UpdateCouleur(ThemeSetting.EtatObjet.PRESSED);
        }

        /// <summary>
        /// Returns to HOVER. OnPointerExit restores NORMAL when the pointer leaves.
        /// </summary>
        public void OnPointerUp(PointerEventData eventData)
        {
            themeAuto.UpdateCouleur(ThemeSetting.EtatObjet.HOVER);
        }

        public void OnPointerClick(PointerEventData eventData)
        {
            // With a Button on this object, the click comes through its listener (null event data).
            if (eventData != null && GetComponent<Button>() != null)
            {
                return;
            }
            // PRESSED is shown only for the synchronous part of the action, then NORMAL, even if
            // the pointer is still over the element.
            themeAuto.UpdateCouleur(ThemeSetting.EtatObjet.PRESSED);
            DoClick(eventData);
            themeAuto.UpdateCouleur(ThemeSetting.EtatObjet.NORMAL);
        }

        private void DoClick(PointerEventData eventData)
        {
            if (couroutineDoClickActivee)
            {
                // While a throttled click is running anywhere, new throttled clicks are dropped,
                // not queued.
                if (!couroutineDoClickEnCours)
                {
                    // Run by the engine, so the flag is reset even when the click hides this button.
                    moteur.StartCoroutine(CoroutineDoClickEnCours(eventData));
                }
            }
            else
            {
                try
                {
                    // Exceptions from subclasses are logged with this element as context, so
                    // OnPointerClick still resets the colour afterwards.
                    DoClickSpecifiqueGPE(eventData);
                }
                catch (System.Exception e)
                {
                    Debug.LogError(e, this);
                }
            }
        }

        private IEnumerator CoroutineDoClickEnCours(PointerEventData eventData)
        {
            couroutineDoClickEnCours = true;
            try
            {
                DoClickSpecifiqueGPE(eventData);
            }
            catch (System.Exception e)
            {
                Debug.LogError(e, this);
            }
            // The window during which the shared flag stays set.
            yield return new WaitForSeconds(0.1f);
            couroutineDoClickEnCours = false;
        }


        /// <summary>
        /// Hook for subclasses. The base is empty, and overrides call it first. eventData is null
        /// when the call comes from a Button or a shortcut.
        /// </summary>
        protected virtual void DoClickSpecifiqueGPE(PointerEventData eventData)
        {

        }

        /// <summary>
        /// GetKeyDown fires once per press, so a held shortcut runs its action once.
        /// </summary>
        public void Update()
        {
            // The shortcut calls DoClick directly, so it skips both the ThemeAuto colour changes
            // and the Button check in OnPointerClick.
            if ((raccourciKeyCode != KeyCode.None) && raccourciKeyCode == KeyCode.Return)
            {
                if (Input.GetKeyDown(KeyCode.Return) || Input.GetKeyDown(KeyCode.KeypadEnter) || Input.GetKeyDown("enter"))
                {
                    DoClick(null);
                }
            }
            else
            {
                if ((raccourciKeyCode != KeyCode.None) && Input.GetKeyDown(raccourciKeyCode))
                {
                    DoClick(null);
                }
            }
        }

        protected override void Awake()
        {
            base.Awake();
            UpdateTexteRaccourci();
        }

        public void UpdateTexteRaccourci()
        {
            // Does nothing until InitialisationOnRuntime has set textePrefRaccourci. The label is
            // created once, and later calls only refresh its text.
            if ((textePrefRaccourci != null) && (raccourciKeyCode != KeyCode.None))
            {
                if (goTexteRaccourci == null)
                {
                    goTexteRaccourci = Instantiate(textePrefRaccourci);
                    goTexteRaccourci.transform.SetParent(gameObject.transform);
                    goTexteRaccourci.transform.localScale = new Vector3(1f, 1f, 1f);
                    goTexteRaccourci.transform.localPosition = new Vector3(0f, 0f, 0f);
                    // The label's size is copied from the element's RectTransform, so it covers
                    // the element.
                    goTexteRaccourci.GetComponent<RectTransform>().sizeDelta =
                        gameObject.transform.GetComponent<RectTransform>().sizeDelta;
                }
                // KeyCode.F1 gives "[F1] ", while Return is shown as "[ENTER] ".
                if (raccourciKeyCode != KeyCode.Return)
                {
                    goTexteRaccourci.GetComponent<TextMeshProUGUI>().text =
                        "[" + raccourciKeyCode.ToString() + "] ";
                }
                else
                {
                    goTexteRaccourci.GetComponent<TextMeshProUGUI>().text =
                        "[ENTER] ";
                }
            }
        }
    }
}
