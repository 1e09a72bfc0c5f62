/*
 * Plays sounds through one or more channels, each a ParametrageSoundTrigger. LanceSon(int) decodes
 * one number into up to two channel indexes and a wait flag for each. Each channel picks its next
 * clip at random or in sequence, then plays it on its AudioSource with PlayOneShot. It either
 * interrupts the current sound or, in wait mode, plays only if the source is idle. Initialisation
 * makes sure channel 0 exists and looks for an AudioSource on this GameObject.
 */
using System;
using UnityEngine;

namespace Pelvovan
{
    public class SoundTrigger : PelvovanMainClass
    {
        public enum TypeEnchainement {
            random,
            sequentiel
        };

        [System.Serializable]
        public class ParametrageSoundTrigger
        {
            public TypeEnchainement typeEnchainement = TypeEnchainement.sequentiel;
            public AudioClip[] listeAudioClip;
            /// <summary>
            /// Starts at -1 so the first sequential call plays clip 0.
            /// </summary>
            [HideInInspector] public int numeroSonEnCours = -1;
            public AudioSource audioSource;

            public void LanceSon(bool relanceSansAttendre = true)
            {
                if (listeAudioClip == null){
                    return;
                }
                if (listeAudioClip.Length == 0){
                    return;
                }
                if (typeEnchainement == TypeEnchainement.random)
                {
                    // The integer Range excludes its upper bound, giving 0 to Length - 1. The same
                    // clip can come up twice in a row.
                    numeroSonEnCours = UnityEngine.Random.Range(0,listeAudioClip.Length);
                }
                else
                {
                    // Wraps around: with 3 clips, the order is 0, 1, 2, 0.
                    numeroSonEnCours += 1;
                    if (numeroSonEnCours >= listeAudioClip.Length){
                        numeroSonEnCours = 0;
                    }
                }
                Play(relanceSansAttendre);
            }

            private void Play(bool relanceSansAttendre = true)
            {
                if (numeroSonEnCours < 0 || numeroSonEnCours >= listeAudioClip.Length)
                {
                    return;
                }
                if (listeAudioClip[numeroSonEnCours] == null){
                    return;
                }
                if (audioSource == null){
                    return;
                }
                //AUDIO SOURCE :: Lancer : Attendre la fin ou pas
                if (relanceSansAttendre || !audioSource.isPlaying)
                {
                    audioSource.Stop(); // Pour stopper le son si il est en cours.
                    audioSource.PlayOneShot(listeAudioClip[numeroSonEnCours]);
                }
                
            }
        };

        public ParametrageSoundTrigger[] parametrageSoundTrigger;

        public override void InitialisationOnCommandInEditorOrOnRuntime()
        {

            if (parametrageSoundTrigger == null || parametrageSoundTrigger.Length == 0){
                // Guarantees at least one channel, which the code below indexes.
                parametrageSoundTrigger = new ParametrageSoundTrigger[] { new ParametrageSoundTrigger() };
            }
            if (parametrageSoundTrigger[0] == null)
            {
                parametrageSoundTrigger[0] = new ParametrageSoundTrigger();
            }

            // Only channel 0 gets the automatic AudioSource. Other channels without a source are
            // skipped silently in Play.
            if (parametrageSoundTrigger[0].audioSource == null)
            {
                parametrageSoundTrigger[0].audioSource = GetComponent<AudioSource>();
            }
            if (parametrageSoundTrigger[0].audioSource == null)
            {
                Debug.LogError(new Exception("parametrageSoundTrigger[0].audioSource manquant et n'ayant pu être trouvé automatique"), this);
            }
        }

        /// <summary>
        /// Example, option 1203: thousands 1 means channel two waits, hundreds 2 selects channel 2,
        /// tens 0 means channel one interrupts, and units 3 selects channel 3. The default 0 plays
        /// channel 0 immediately.
        /// </summary>
        public void LanceSon(int option = 0)
        {
            //optionAttenteSon2 : option de lancement ou non sans attendre est la fin du son
            int optionAttenteSon2 = option/1000;
            //numeroSon2 : son qui se joue ou n°0 si un seul ou n°1 si deux
            int numeroSon2 = (option - (optionAttenteSon2*1000))/100;
            //optionAttenteSon1 : pour savoir si on joue le n°0 ou n°1 si 2 sons 0 si arrêt du premier son
            int optionAttenteSon1 = (option - (optionAttenteSon2*1000) - (numeroSon2*100))/10;
            //numeroSon1 : permet de spécifier le n° du son 
            int numeroSon1 = (option - (optionAttenteSon2*1000) - (numeroSon2*100) - (optionAttenteSon1*10));
            Debug.Log($"LanceSon({option}) : 1er : {numeroSon1}, option sans attendre ({optionAttenteSon1})= {(optionAttenteSon1 == 0)} ; deuxième son actif ? : {(numeroSon2 != 0)}, si actif n°{numeroSon2}, option sans attendre ({optionAttenteSon2}) = {(optionAttenteSon2 == 0)}.");
            // A channel index beyond the array, or a null channel, is skipped silently.
            if (parametrageSoundTrigger != null && parametrageSoundTrigger.Length > numeroSon1 && parametrageSoundTrigger[numeroSon1] != null)
            {
                parametrageSoundTrigger[numeroSon1].LanceSon(optionAttenteSon1 == 0);
            }
            // A hundreds digit of 0 means there is no second sound, so channel 0 can only be
            // played as the first sound.
            if (numeroSon2 != 0)
            {
                if (parametrageSoundTrigger != null && parametrageSoundTrigger.Length > numeroSon2 && parametrageSoundTrigger[numeroSon2] != null)
                {
                    parametrageSoundTrigger[numeroSon2].LanceSon(optionAttenteSon2 == 0);
                }
            }
        }
    }
}
