using System;
using UnityEngine;

namespace Pelvovan
{
    //
    // Classe permettant de gérer les textes suivant la langue ainsi que le clavier en cours
    //
    public class GestionDictionnaire : PelvovanMainClass
    {
        public enum Clavier { AZERTY, QWERTY }

        public enum Langue { Fr, En }

        /// <summary>
        /// This is serializable so that both texts can be edited in the inspector.
        /// </summary>
        [Serializable]
        public class TexteConditionnelLangue
        {
            public String texteFr;
            public String texteEn;

            /// <summary>
            /// With a single text, texteEn stays null. GetTexte(En) then passes null to AnalyseTag
            /// unless OnChange has filled it first.
            /// </summary>
            public TexteConditionnelLangue(String texteUnique)
            {
                this.texteFr = texteUnique;
            }

            public TexteConditionnelLangue(String _texteFr, String _texteEn)
            {
                this.texteFr = _texteFr;
                this.texteEn = _texteEn;
            }

            public String GetTexte(Langue langue)
            {
                if (langue == GestionDictionnaire.Langue.Fr)
                {
                    return TextUtil.AnalyseTag(texteFr);
                }
                else
                {
                    return TextUtil.AnalyseTag(texteEn);
                }
            }

            /// <summary>
            /// When the English text is empty, it is copied from the French one. Nothing is done
            /// when the French text is null.
            /// </summary>
            public void OnChange()
            {
                if (texteFr != null)
                {
                    if (texteEn == null || texteEn == "")
                        texteEn = texteFr;
                }
            }
        }

        // le fichier dictionnaire de langue
        public TextAsset fichierDictionnaire;

        public Langue langue;

        public Clavier clavier;

        // Si true affiche en console le contenu du fichierDictionnaire
        public Boolean afficheContenuDictionnaire;

        // Le conetenu du fichier dictionnaire
        private String[,] dictionnaire;

        //
        // Lancement des vérifications spécifiques à l'éditeur
        public override void InitialisationOnCommandInEditorOrOnRuntime()
        {
        }

        //
        // Lancement des initialisations spécifiques
        protected override void InitialisationOnRuntime()
        {
            // charge le fichier dictionnaire
            dictionnaire = LecteurCSV.SplitCsvGrid(fichierDictionnaire.text);

            // si demandé on affiche en console ce fichier
            if (afficheContenuDictionnaire)
            {
                LecteurCSV.DebugOutputGrid(dictionnaire);
            }

            // lit le paramétrage de la langue et du clavier (cela persiste entre 2 exécutions)
            langue = GetPlayerPrefsLangue(Langue.Fr);
            // A missing preference, an empty one or an unknown value falls back to Fr and AZERTY.
            clavier = GetPlayerPrefsClavier(Clavier.AZERTY);
        }

        //
        // retourne la langue actuelle, stockée dans playerPrefs
        public Langue GetPlayerPrefsLangue(Langue defaultValue)
        {
            // This key must match the one written in setLangue.
            string strCle = "langue";
            if (!PlayerPrefs.HasKey(strCle))
            {
                return defaultValue;
            }

            string strSavedPref = PlayerPrefs.GetString(strCle);

            // si chaine vide => on retourne la valeur par défaut
            if (strSavedPref == null || strSavedPref.Equals(""))
            {
                return defaultValue;
            }

            // The match is exact and case sensitive against the enum names, so "fr" falls back to
            // the default.
            return GetLangue(strSavedPref, defaultValue);
        }

        //
        // retourne le clavier en cours stocker dans playerprefs
        public Clavier GetPlayerPrefsClavier(Clavier defaultValue)
        {
            // This key must match the one written in setClavier.
            string strCle = "clavier";
            if (!PlayerPrefs.HasKey(strCle))
            {
                return defaultValue;
            }

            string strSavedPref = PlayerPrefs.GetString(strCle);

            // si chaine vide => on retourne la valeur par défaut
            if (strSavedPref == null || strSavedPref.Equals(""))
            {
                return defaultValue;
            }

            return GetClavier(strSavedPref, defaultValue);
        }


        //
        // retourne la langue correspondant à la valeur passée en paramètre
        //
        public Langue GetLangue(String valeur, Langue defaultValue)
        {
            foreach (Langue l in Enum.GetValues(typeof(Langue)))
            {
                if (valeur.Equals(l.ToString()))
                {
                    return l;
                }
            }
            return defaultValue;
        }

        //
        // retourne le clavier correspondant à la valeur passée en paramètre
        //
        public Clavier GetClavier(String valeur, Clavier defaultValue)
        {
            foreach (Clavier c in Enum.GetValues(typeof(Clavier)))
            {
                if (valeur.Equals(c.ToString()))
                {
                    return c;
                }
            }
            return defaultValue;
        }


        public void setLangue(Langue lg)
        {
            langue = lg;
            Debug.Log("Language passé en " + langue);
            // The enum name is stored so that GetLangue can parse it back. No PlayerPrefs.Save
            // call is made here.
            PlayerPrefs.SetString("langue", lg.ToString());
        }

        public void setClavier(Clavier cl)
        {
            clavier = cl;
            Debug.Log("Clavier passé en " + clavier);
            // The enum name is stored so that GetClavier can parse it back.
            PlayerPrefs.SetString("clavier", cl.ToString());
        }

        //
        // Retourne le texte associé à la clé passée en paramètre et à la langue actuelle
        public String get(String key)
        {
            // vérification que le fichier dictionnaire ait bien chargé
            if (dictionnaire == null)
            {
                Debug.LogError(new Exception("Dictionnaire non chargé"), this);
                // This returns an empty string, not a message, when the file is not loaded.
                return "";
            }

            // recherche la langue en fonction de la clé
            String[] ligneDuDictionnaire = LecteurCSV.getLine(dictionnaire, key);

            // la clé n'existe pas
            if (ligneDuDictionnaire == null)
            {
                // A missing key returns a visible placeholder string instead of null, so callers
                // never receive null from this path.
                return "Clé [" + key + "] non trouvée.";
            }

            // retourne la valeur suivant la langue
            if (langue == Langue.Fr)
            {
                // Column 1 holds French and column 2 holds English. A row with fewer columns
                // throws IndexOutOfRange.
                return TextUtil.AnalyseTag(ligneDuDictionnaire[1]);
            }
            else
            {
                return TextUtil.AnalyseTag(ligneDuDictionnaire[2]);
            }
        }
    }
}
