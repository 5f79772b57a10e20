// Stand-in for UnityEngine.Windows.Speech: there is no speech engine; the host says a phrase (Host.SayPhrase) and every listening recognizer that knows it reports it.
using System;
using System.Collections.Generic;
using System.Linq;
using EngineHost;

namespace UnityEngine.Windows.Speech
{
    /// <summary>How sure the recognizer is; a lower value is more sure.</summary>
    public enum ConfidenceLevel { High = 0, Medium = 1, Low = 2, Rejected = 3 }

    public struct PhraseRecognizedEventArgs
    {
        public readonly ConfidenceLevel confidence;
        public readonly string text;
        internal PhraseRecognizedEventArgs(string text, ConfidenceLevel confidence) { this.text = text; this.confidence = confidence; }
    }

    public abstract partial class PhraseRecognizer : IDisposable
    {
        internal static readonly List<PhraseRecognizer> all = new List<PhraseRecognizer>();
        static PhraseRecognizer() { Engine.AddReset(all.Clear); }

        public delegate void PhraseRecognizedDelegate(PhraseRecognizedEventArgs args);
        public event PhraseRecognizedDelegate OnPhraseRecognized;
        internal bool running;
        internal PhraseRecognizer() { all.Add(this); }

        public void Start() => running = true;
        public void Stop() => running = false;
        public bool IsRunning => running;
        public void Dispose() { running = false; all.Remove(this); }
        internal abstract string Match(string said, ConfidenceLevel confidence);
        internal void Raise(PhraseRecognizedEventArgs args) => OnPhraseRecognized?.Invoke(args);
    }

    public sealed partial class KeywordRecognizer : PhraseRecognizer
    {
        readonly string[] keywords; readonly ConfidenceLevel minimum;
        public KeywordRecognizer(string[] keywords, ConfidenceLevel minimumConfidence)
        {
            if (keywords == null) throw new ArgumentNullException(nameof(keywords));
            if (keywords.Length == 0) throw new ArgumentException("At least one keyword must be specified.", nameof(keywords));
            if (keywords.Any(k => k == null)) throw new ArgumentNullException("Keyword must not be null.");
            this.keywords = keywords.ToArray(); minimum = minimumConfidence;
        }
        internal override string Match(string said, ConfidenceLevel confidence) =>
            confidence > minimum ? null : keywords.FirstOrDefault(k => string.Equals(k.Trim(), said?.Trim(), StringComparison.OrdinalIgnoreCase));
    }
}

namespace EngineHost
{
    using UnityEngine.Windows.Speech;
    public static partial class Host
    {
        /// <summary>Someone says text to the microphone: every started recognizer whose keywords hold it (ignoring case) raises OnPhraseRecognized, if the confidence meets its minimum. Returns how many did.</summary>
        public static int SayPhrase(string text, ConfidenceLevel confidence = ConfidenceLevel.High)
        {
            int n = 0;
            foreach (var r in PhraseRecognizer.all.ToArray())
            {
                if (!r.running) continue;
                var keyword = r.Match(text, confidence);
                if (keyword == null) continue;
                n++;
                Engine.Safe(() => r.Raise(new PhraseRecognizedEventArgs(keyword, confidence)));
            }
            return n;
        }
    }
}
