/*
 * Switches one control between a code editor and a visualizer. A visualize request from the editor
 * starts the run and a busy animation, and when execution is done the visualizer slides in.
 * MoveBack slides it out and returns to the editor.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;

namespace CyraTec.PyDesk.UI.Visualizer
{
	public partial class VisualizerUI : UserControl
	{
		public event EventHandler ContentChanged;


		public VisualizerUI()
		{
			this.InitializeComponent();
			this.syntaxEditor.VisualizeRequest += new EventHandler<Data.VisualizationEventArgs>(syntaxEditor_VisualizeRequest);
			this.visualizerUC.ExecutionDone += new EventHandler(visualizerUC_ExecutionDone);
		}

		private void visualizerUC_ExecutionDone(object sender, EventArgs e)
		{
			ShowVisualizer();

			this.animation.StopAnimation();
			this.animBlock.Visibility = Visibility.Collapsed;
		}

		/// <summary>
		/// The reverse slide's second keyframe is set to the current width plus 50, so the content
		/// moves fully out of view whatever the size. After that the editor is made visible and
		/// enabled.
		/// </summary>
		public void MoveBack() 
		{
			((DoubleAnimationUsingKeyFrames)(((Storyboard)Resources["ContentSlideStoryboardReverse"]).Children[0])).KeyFrames[1].Value = this.ActualWidth + 50.0;
			((Storyboard)Resources["ContentSlideStoryboardReverse"]).Begin();

			SetVizVisibility(Visibility.Collapsed);
			visualizerUC.HideObject();
		}


		public void Reset()
		{
			syntaxEditor.Reset();
			this.animBlock.Visibility = Visibility.Collapsed;
			
		}

		public void LoadFile(string path)
		{
			syntaxEditor.LoadFile(path);
		}

		/// <summary>
		/// Exactly one of the editor and the visualizer is visible and enabled at a time.
		/// </summary>
		private void SetVizVisibility(Visibility v) 
		{
			if (v == Visibility.Visible)
			{
				this.visualizerUC.Visibility = Visibility.Visible;
				this.syntaxEditor.Visibility = Visibility.Collapsed;
				this.syntaxEditor.IsEnabled = false;
				this.visualizerUC.IsEnabled = true;
			}
			else
			{
				this.visualizerUC.Visibility = Visibility.Collapsed;
				this.syntaxEditor.Visibility = Visibility.Visible;
				this.syntaxEditor.IsEnabled = true;
				this.visualizerUC.IsEnabled = false;
			}
		}


		

		private void ShowVisualizer()
		{
			// The slide-in runs only when the visualizer is not already showing.
			if (visualizerUC.Visibility != Visibility.Visible)
			{
				((DoubleAnimationUsingKeyFrames)(((Storyboard)Resources["ContentSlideStoryboard"]).Children[0])).KeyFrames[1].Value = this.ActualWidth + 50.0;
				((Storyboard)Resources["ContentSlideStoryboard"]).Begin();
			}

			if (ContentChanged != null)
				ContentChanged(null, null);
			visualizerUC.ShowObject();
		}

		private void syntaxEditor_VisualizeRequest(object sender, Data.VisualizationEventArgs e)
		{
			visualizerUC.Visualize(e);
			this.animation.BeginAnimation();
			this.animBlock.Visibility = Visibility.Visible;
		}

		private void OnContentSlideRComplete(object sender, EventArgs e)
		{
			// After the reverse slide finishes, focus goes back to the editor text.
			syntaxEditor.editor.Focus();

		}

	}
}
