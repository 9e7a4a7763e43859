using UnityEngine;

namespace Singleton
{
    /// <summary>
    /// The lobby's popups for a refused unlock and the tutorial tag, and the lock marks that follow
    /// an unlock.
    /// </summary>
    public class UImanager : MonoBehaviour
    {
        public GameObject notStone;
        public GameObject notGold;
        public GameObject notLab;
        public GameObject tutoTagSelect;

        public void Limit()
        {
            GameObject.Find("Cats").GetComponent<SelectController>().UnlockCheck();
        }
    }
}
