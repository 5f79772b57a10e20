// Stand-in for UnityEngine.AudioClip: sound data reduced to its shape (samples, channels, frequency); the host makes clips with AudioClip.Create.
namespace UnityEngine
{
    public sealed partial class AudioClip : Object
    {
        int samplesField, channelsField = 1, frequencyField = 44100;
        AudioClip() { }
        /// <summary>Length in seconds: samples (per channel) / frequency, as Unity computes it.</summary>
        public float length => frequencyField > 0 ? (float)samplesField / frequencyField : 0f;

        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
        {
            if (lengthSamples <= 0) throw new System.ArgumentException("Length of created clip must be larger than 0");
            if (channels <= 0) throw new System.ArgumentException("Number of channels in created clip must be greater than 0");
            if (frequency <= 0) throw new System.ArgumentException("Frequency in created clip must be greater than 0");
            return new AudioClip { name = name, samplesField = lengthSamples, channelsField = channels, frequencyField = frequency };
        }
    }
}
