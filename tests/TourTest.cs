using Example;
using Pelvovan;
using UnityEngine;
using UnityEngine.StandIn;

namespace Tests
{
    /// <summary>Tests that play the example tour as the program starts it (build, global initialisation, load).</summary>
    public abstract class TourTest : EngineTest
    {
        protected GameObject root;
        protected int initialised;

        /// <summary>Builds the tour (then runs <paramref name="edit"/>, as a designer's change), initialises and loads it, then plays its first frame.</summary>
        protected void StartTour(System.Action edit = null)
        {
            root = TourScene.Build();
            edit?.Invoke();
            initialised = root.GetComponent<GlobalInitialisation>().PrimoInitialisation();
            Host.LoadScene(root);
            Host.Frame();
        }

        /// <summary>Quits and starts the program again: the engine is reset, the PlayerPrefs file stays.</summary>
        protected void RestartTour()
        {
            Host.Reset();
            Application.logMessageReceived += (message, stack, type) => logs.Add(type + ": " + message);
            StartTour();
        }

        protected GameObject At(string path) => Host.Find(root, path) ?? throw new System.ArgumentException("no object at " + path);

        protected T Get<T>(string path) => At(path).GetComponent<T>();

        protected Moteur Moteur => Get<Moteur>("Moteur");

        /// <summary>A full pointer click, then one frame.</summary>
        protected void Click(string path)
        {
            Host.Click(At(path));
            Host.Frame();
        }

        /// <summary>Answers the XR alert with its F shortcut (FPS mode) and lets the form close.</summary>
        protected void DismissAlert()
        {
            Host.HoldKey(KeyCode.F);
            Host.Frames(10);
        }

        /// <summary>From the warning sub-scene to the menu, through the fade.</summary>
        protected void GoToMenu()
        {
            DismissAlert();
            Host.HoldKey(KeyCode.Return);
            Host.Frames(100);
        }
    }
}
