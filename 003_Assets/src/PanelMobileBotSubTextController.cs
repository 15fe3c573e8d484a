/*
 * Mobile variant that shows the action text one sentence at a time instead of sliding it. Each
 * frame it picks the sentence from the current progress and hides the text's parent when the line
 * is empty.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Assets.Scripts.Actions;
using UnityEngine;
using UnityEngine.UI;

public class PanelMobileBotSubTextController : PanelBotSubtextController
{
  private List<string> _sentences;

  protected override void Awake()
  {
    base.Awake();
    if (Text != null)
      Text.transform.parent.gameObject.SetActive(false);
  }

  public override void ShowSubtext(ExecutableAction teacherLectureExec)
  {
    PercentageFunction = teacherLectureExec.Percentage;
    var text = teacherLectureExec.Action.Text;
    text = text.Replace("\t", string.Empty);
    text = text.Replace("\n", " ");
    Text.text = text;
    // The split happens after '.', '!' or '?' followed by whitespace, and the punctuation stays
    // with its sentence.
    _sentences = Regex.Split(text, @"(?<=[\.!\?])\s+").ToList();
  }

  protected override void Update()
  {
    if (PercentageFunction != null)
      SetTextPercentage(PercentageFunction());
  }

  protected override void SetTextPercentage(float percentage)
  {
    if (percentage >= 1)
      return;
    // The index is the sentence count times progress, truncated. For example, 4 sentences at 0.6
    // gives index 2. The early return at 1 keeps the index in range.
    var line = _sentences[(int)(_sentences.Count * percentage)];
    Text.text = line;
    Text.transform.parent.gameObject.SetActive(!string.IsNullOrEmpty(line));
  }
}
