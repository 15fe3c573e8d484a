/*
 * Fills a bar with a student's name and a gendered portrait, using the first Text and Image found
 * on this object or its children during Awake.
 */
using Assets.Scripts;
using Assets.Scripts.UI;
using ScenarioManagerLibrary.Enums;
using UnityEngine;
using UnityEngine.UI;

public class StudentBarView : UIElement
{
  private Text _studentNameText;
  private Image _studentImage;

  private void Awake()
  {
    _studentNameText = GetComponentInChildren<Text>();
    _studentImage = GetComponentInChildren<Image>();
  }

  public void SetStudentName(StudentAvatar name)
  {
    _studentNameText.text = name.Student.Name;
    // Any gender other than Male gets the female sprite.
    _studentImage.sprite = name.Student.Gender == GenderType.Male ? KarmaResources.Load<Sprite>(PrefabType.MaleStudentBotRightImage) : KarmaResources.Load<Sprite>(PrefabType.FemaleStudentBotRightImage);
  }
}
