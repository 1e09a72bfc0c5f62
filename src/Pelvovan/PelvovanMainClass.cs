using UnityEngine;

namespace Pelvovan
{
    /// <summary>
    /// Doit être parent de toutes les classes du projet,
    /// Contient les éléments disponibles sur toutes les classes
    /// en particulier <see cref="Moteur"/>
    /// </summary>
    public abstract class PelvovanMainClass : MonoBehaviour
    {
        /// <summary>
        /// These three are set only through the setters below and stay null until then. Code that
        /// reads moteur must run after SetMoteur.
        /// </summary>
        [HideInInspector]
        public Moteur moteur;
        [HideInInspector]
        public GameSetting gameSetting;
        [HideInInspector]
        public AnimationParametrage animationParametrage = null;

        public void SetMoteur(Moteur _moteur)
        {
            moteur = _moteur;
        }
        public void SetGameSetting(GameSetting _gameSetting)
        {
            gameSetting = _gameSetting;
        }

        public void SetAnimationParametrage(AnimationParametrage _animationParametrage)
        {
            animationParametrage = _animationParametrage;
        }

        /// <summary>
        /// Empty hook, so overrides do not need to call base.
        /// </summary>
        protected virtual void OnValidate()
        {
        }

        /// <summary>
        /// Both initialisations run here in this order. A subclass overriding Awake without calling
        /// base skips both.
        /// </summary>
        protected virtual void Awake()
        {
            InitialisationOnCommandInEditorOrOnRuntime();
            InitialisationOnRuntime();
        }

        /// <summary>
        /// Methode qui sera appelée dore et déjà en mode commande ou en mode runtime, cf classes héritantes
        /// </summary>
        public virtual void InitialisationOnCommandInEditorOrOnRuntime()
        {
        }
        /// <summary>
        /// Methode qui sera appelée uniquement en mode runtime, cf classes héritantes
        /// </summary>
        protected virtual void InitialisationOnRuntime()
        {
        }

    }
}
