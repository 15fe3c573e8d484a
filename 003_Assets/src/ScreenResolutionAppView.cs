/*
 * Shows the screen-resolution board app: a slider whose positions are ScreenResolution enum
 * values, a label showing the chosen size, and apply and cancel actions. The choice is held in
 * _tempRes until ApplyResolution writes it to the view model. Cancel_Btn and the go-back request
 * both force the app to quit.
 */
using Assets.Scripts.Managers.BoardApps;
using Assets.Scripts.Managers.TabletApps;
using Assets.Scripts.UI.Mid.Tablet;
using ScenarioManagerLibrary.Enums;
using System.Diagnostics;
using UnityEngine;
using UnityEngine.UI;
using Debug = UnityEngine.Debug;

    public class ScreenResolutionAppView : BoardAppView
    {
	    private ScreenResolutionApp _viewModel;
	    private Slider _slider;
	    private Text _sliderText;
	    private ScreenResolution _tempRes;

	    private void Awake()
	    {
		_slider = transform.Find("Slider").GetComponent<Slider>();
		_sliderText = transform.Find("Slider/Resolution Text").GetComponent<Text>();

	    }

	    public override void Draw(GadgetApplication peek)
	    {
		    _viewModel = peek as ScreenResolutionApp;
		    _viewModel.OnGoBackApplication += GoBack;
		    
		    Redraw();
		    base.Draw(peek);
	    }

	    public override void Redraw()
	    {
		    // The slider position is the enum's integer value, the same mapping that
		    // ChangeResolution reverses.
		    _slider.value = ((int) _viewModel.Resolution);
		    base.Redraw();
	    }

	    private void GoBack(object sender, System.EventArgs e)
	    {
		    _viewModel.ForceQuit();
	    }


	    public void ChangeResolution(float newResolution)
	    {
		    

		    // Truncates the slider's float to an int before casting it to the enum.
		    _tempRes= (ScreenResolution)(int)newResolution;

		    // Takes the part of the enum name after its first 'R' and splits it at 'x'. For
		    // example, a name such as R800x600 would be shown as "800 x 600".
		    string text = _tempRes.ToString().Split('R')[1].Split('x')[0]+" x "+_tempRes.ToString().Split('R')[1].Split('x')[1];
		    _sliderText.text = text;
	    }

	    public void ApplyResolution()
	    {
		    _viewModel.Resolution = _tempRes;
	    }

	    public void Cancel_Btn()
	    {
		    _viewModel.ForceQuit();
	    }
    }
