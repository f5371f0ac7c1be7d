/*
 * Holds sound rows, each mapping a sound_id to up to three file names, in sound_list. Optimize
 * only sets bOpti, and Valid throws only once bValid is true, which no method in this class sets.
 */
using System;
using System.Collections.Generic;

namespace DLL_DataTables.Sound
{
    [System.Serializable]
    public class SoundDataDesc
    {
        public int idx;
        public string sound_id;
        public string filename1;
        public string filename2;
        public string filename3;
    }

    [System.Serializable]
    public class Sound_DataTable
    {
        public List<SoundDataDesc> sound_list = new List<SoundDataDesc>();

        protected bool bOpti = false;
        protected bool bValid = false;

        public void Optimize()
        {
            if (bOpti) return;

            bOpti = true;
        }

        public void Valid()
        {
            if (bValid)
                throw new Exception("Sound_DataTable Valid");
        }
    }
}
