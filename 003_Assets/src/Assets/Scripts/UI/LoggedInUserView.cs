/*
 * Shows the logged-in user's name, surname and email in three text fields, each prefixed with a
 * localized label, and shows or hides the three fields together.
 */
using ScenarioManagerLibrary.LocalizationNamespace;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.UI {
    public class LoggedInUserView : MonoBehaviour {
        #region InEditor Fields

        public Text NameText;
        public Text SurnameText;
        public Text EmailText;

        #endregion

        /// <summary>
        /// Toggles the GameObjects of the three text fields only, not the GameObject this component
        /// sits on.
        /// </summary>
        public void SetActive( bool isActive ) {
            NameText.gameObject.SetActive(isActive);
            SurnameText.gameObject.SetActive(isActive);
            EmailText.gameObject.SetActive(isActive);
        }

        /// <summary>
        /// Each field reads label, colon, space, value; for example a Name label of "Name" and
        /// info.Name "X" give "Name: X".
        /// </summary>
        public void SetUser( UserInfo info ) {
            NameText.text    = Localizer.Instance.GetString(StringId.Name)    + ": " + info.Name;
            SurnameText.text = Localizer.Instance.GetString(StringId.Surname) + ": " + info.Surname;
            EmailText.text   = Localizer.Instance.GetString(StringId.Email)   + ": " + info.Email;
        }
    }
}
