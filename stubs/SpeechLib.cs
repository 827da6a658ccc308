// Stand-in for SAPI's COM interop SpeechLib (the Windows speech engine, which these machines
// lack). Only the members that TestForm calls; Speak writes the text to standard output with
// the voice, volume and rate in force, one line each.
using System;
using System.Collections;
using System.Collections.Generic;

namespace SpeechLib
{
    public enum SpeechVoiceSpeakFlags
    {
        SVSFlagsAsync = 1
    }

    public class SpObjectToken
    {
        private string description;

        public SpObjectToken(string description)
        {
            this.description = description;
        }

        public string GetDescription(int Locale)
        {
            return description;
        }
    }

    public interface ISpeechObjectTokens : IEnumerable
    {
        SpObjectToken Item(int Index);
    }

    public class SpVoice
    {
        private class Tokens : List<SpObjectToken>, ISpeechObjectTokens
        {
            public SpObjectToken Item(int Index)
            {
                return this[Index];
            }
        }

        private static Tokens voices = new Tokens { new SpObjectToken("Stand-in Voice One"), new SpObjectToken("Stand-in Voice Two") };

        public SpObjectToken Voice = voices[0];
        public int Volume = 100;
        public int Rate = 0;

        public ISpeechObjectTokens GetVoices(string RequiredAttributes, string OptionalAttributes)
        {
            return voices;
        }

        public int Speak(string Text, SpeechVoiceSpeakFlags Flags)
        {
            Console.WriteLine("[{0}, volume {1}, rate {2}] {3}", Voice.GetDescription(0), Volume, Rate, Text);
            return 0;
        }

        public int Skip(string Type, int NumItems)
        {
            return 0;
        }
    }
}
