/*
 * An empty Windows Forms dialog with designer-style setup that creates a component container and
 * disposes it along with the form.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace MELSAVIA.UI;

public class DummyDlg : Form
{
	private IContainer components;

	public DummyDlg()
	{
		InitializeComponent();
	}

	protected override void Dispose(bool disposing)
	{
		if (disposing && (components != null))
		{
			components.Dispose();
		}
		base.Dispose(disposing);
	}

	private void InitializeComponent()
	{
		this.components = new System.ComponentModel.Container();
		this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
		this.Text = "DummyDlg";
	}
}
