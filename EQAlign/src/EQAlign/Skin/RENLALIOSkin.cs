/*
 * An abstract skin that holds a palette of colors and a set of images, and pushes them onto the
 * controls of a window. ApplySkin(MainForm) calls ApplyColors first and then assigns images to
 * named buttons and user controls, calling each user control's RefreshIcons after its images are
 * set. ApplySkin(Form) handles any other window with doRecursiveIcon, which picks colors and
 * button images from each control's Tag string. In doRecursiveSkin the Tag strings steer the walk:
 * "block" skips a control and all its children, and "heather" switches to the header colors.
 */
using System.Drawing;
using System.Windows.Forms;
using System.Resources;
using EQAlign.Controls;
using EQAlign.controls;

namespace EQAlign.Skin
{
	public abstract class RENLALIOSkin
	{
		public Color HeatherForeColor { get; set; }
		public Color TextForeColor { get; set; }
		public Color RAForeColor { get; set; }
		public Color DECForeColor { get; set; }
		public Color HeatherBackground { get; set; }
		public Color BarBackground { get; set; }
		public Color GeneralBackground { get; set; }
		public Color ButtonCheckedBackground { get; set; }
		public Color ProjectionBackground { get; set; }

		public Color colorRemark { get; set; }
		public Color colorProccess { get; set; }

		public Color colorCntrlTxt { get; set; }
		public Color colorCntrlBk { get; set; }

		public Color ScrollThumbColor { get; set; }
		public Color ScrollArrowColor { get; set; }
		public Color ScrollArrowBorderColor { get; set; }
		public Color ScrollTrackColor { get; set; }
		public Color ScrollBackgroundColor { get; set; }

		public Image iconBack42 { get; set; }
		public Image iconRefresh32 { get; set; }
		public Image iconSettings32 { get; set; }
		public Image iconExit32 { get; set; }
		public Image iconDevices16 { get; set; }
		public Image iconDevSettings16 { get; set; }
		public Image iconUIOff32 { get; set; }
		public Image iconUIOn32 { get; set; }
		public Image iconPadUp { get; set; }
		public Image iconPadDwn { get; set; }
		public Image iconPadRight { get; set; }
		public Image iconPadLeft { get; set; }
		public Image iconPadHalt { get; set; }
		public Image synkIcon { get; set; }
		public Image getCoordIcon { get; set; }
		public Image gotoIcon { get; set; }
		public Image haltIcon { get; set; }
		public Image iconOneShoot { get; set; }
		public Image iconContinueShoot { get; set; }
		public Image iconZoomIn { get; set; }
		public Image iconZoomOut { get; set; }
		public Image iconRestoreZoom { get; set; }
		public Image iconRestoreCrop { get; set; }
		public Image iconReticle { get; set; }
		public Image iconCalibAngle { get; set; }
		public Image iconCalibPulses { get; set; }
		public Image iconAutoguide { get; set; }
		public Image iconFilterWheel { get; set; }
		public Image iconSave { get; set; }
		public Image iconAlign { get; set; }
		public Image iconSolve { get; set; }
		public Image iconCancelSolve { get; set; }
		public Image iconDSO { get; set; }
		public Image iconLoadImage { get; set; }
		public Image iconDarkFrame { get; set; }
		public Image iconSelectFolder { get; set; }
		public Image iconOk { get; set; }
		/// <summary>
		/// This property has no storage of its own: it reads and writes iconPadHalt, so setting
		/// either one changes both.
		/// </summary>
		public Image iconCancel { get { return iconPadHalt; } set { iconPadHalt=value; } }
		public Image iconPause { get; set; }
		public Image iconGuide2Start { get; set; }
		public Image iconSearchStar { get; set; }
		public Image iconSelectFolderMin { get; set; }
		public Image iconSaveMin { get; set; }
		public Image iconAddMin { get; set; }
		public Image iconDeleteMin { get; set; }

		/// <summary>
		/// Colors are applied before images. The icon setters below only store images, so they do
		/// not disturb the colors set by ApplyColors.
		/// </summary>
		public void ApplySkin(MainForm form)
		{
			ApplyColors(form);

			// Every control in pnProcess must be a UCProcessBlock, because each "as" cast is used
			// without a null check. Images are set before RefreshIcons so the block redraws with
			// them, using ButtonCheckedBackground.
			foreach (var child in form.pnProcess.Controls)
			{
				(child as UCProcessBlock).cmdConnect.Image = iconDevices16;
				(child as UCProcessBlock).cmdConfig.Image = iconDevSettings16;
				(child as UCProcessBlock).ProcessOffImage = iconUIOff32;
				(child as UCProcessBlock).ProcessOnImage = iconUIOn32;

				(child as UCProcessBlock).RefreshIcons(ButtonCheckedBackground);
			}
			form.cmdRefreshAll.Image = iconRefresh32;
			form.cmdOptions.Image = iconSettings32;
			form.cmdExit.Image = iconExit32;

			// The pad stores these images as properties, and they take effect only when
			// RefreshIcons runs after all five are set.
			form.ucControlPad.iconPadUp = iconPadUp;
			form.ucControlPad.iconPadDwn = iconPadDwn;
			form.ucControlPad.iconPadRight = iconPadRight;
			form.ucControlPad.iconPadLeft = iconPadLeft;
			form.ucControlPad.iconPadHalt = iconPadHalt;

			form.ucControlPad.RefreshIcons();

			form.ucScopeTarget.synkIcon = synkIcon;
			form.ucScopeTarget.getCoordIcon = getCoordIcon;
			form.ucScopeTarget.gotoIcon = gotoIcon;
			form.ucScopeTarget.haltIcon = haltIcon;
			form.ucScopeTarget.RefreshIcons();

			form.cmdMainShoot.Image = iconOneShoot;
			form.cmdMainLoop.Image = iconContinueShoot;

			// The same zoom images are shared by three sets of buttons: Main, unprefixed and P.
			form.cmdMainZoomIn.Image = iconZoomIn;
			form.cmdZoomIn.Image = iconZoomIn;
			form.cmdPZoomIn.Image = iconZoomIn;

			form.cmdMainZoomOut.Image = iconZoomOut;
			form.cmdZoomOut.Image = iconZoomOut;
			form.cmdPZoomOut.Image = iconZoomOut;

			form.cmdMainResetZoom.Image = iconRestoreZoom;
			form.cmdResetZoom.Image = iconRestoreZoom;
			form.cmdPResetZoom.Image = iconRestoreZoom;

			form.cmdMainResetCrop.Image = iconRestoreCrop;
			form.cmdResetCrop.Image = iconRestoreCrop;

			form.cmdRejilla.Image = iconReticle;
			form.cmdCalibAngle.Image = iconCalibAngle;
			form.cmdAutoguide.Image = iconAutoguide;

			form.cmdAlign.Image = iconAlign;
			form.cmdSolve.Image = iconSolve;
			form.cmdDSO.Image = iconDSO;
			form.cmdLoadImage.Image = iconLoadImage;
		}

		/// <summary>
		/// Windows other than MainForm get only the tag-driven recursive pass; no named controls
		/// are touched.
		/// </summary>
		public void ApplySkin(Form form)
		{
			doRecursiveIcon(form);
		}

		/// <summary>
		/// Order matters here. The whole form is first skinned with the text and general colors,
		/// then the header panel, button bar and tabs are repainted, overriding that first pass.
		/// </summary>
		protected void ApplyColors(MainForm form)
		{
			form.BackColor = HeatherBackground;

			doRecursiveSkin(form);

			// Passing true makes the panel and its descendants paint their own background, not
			// only their children.
			doRecursiveSkin(form.pnHeather, Color.WhiteSmoke, HeatherBackground, true);
			doRecursiveSkin(form.pnMainButtons, Color.White, BarBackground, true);

			doRecursiveSkin(form.tabTelescope, true);
			doRecursiveSkin(form.tabMainCam, true);
			doRecursiveSkin(form.tabGuideCam, true);
			doRecursiveSkin(form.tabPlanner, true);
			doRecursiveSkin(form.tabPModel, true);

			form.pntoolmaincam.BackColor = HeatherBackground;
			form.pntoolguidecam.BackColor = HeatherBackground;
			form.pntoolpmodel.BackColor = HeatherBackground;

			form.ucScopeTarget.BackColor = HeatherBackground;
			form.ucScopeTarget.SetColors(colorCntrlTxt, HeatherBackground, ButtonCheckedBackground);

			form.lEQAlign.ForeColor = HeatherForeColor;

			form.pnTopRight.BackColor = HeatherBackground;
			form.pnTopRight.ForeColor = HeatherForeColor;

			foreach (var child in form.pnProcess.Controls)
			{
				(child as UCProcessBlock).cmdConnect.Image = iconDevices16;
			}
			form.ucGMeassures.SetTrackBackColor(BarBackground);

			// The projection can be null, so it is skipped then.
			if (form.projection != null)
				form.projection.BackgroundColor = ProjectionBackground;

			form.process.EastPModel.BackgroundColor = HeatherBackground;
			form.process.EastPModel.ForeColor = HeatherForeColor;

			form.process.WestPModel.BackgroundColor = HeatherBackground;
			form.process.WestPModel.ForeColor = HeatherForeColor;

			form.gridAlignmentPoints.BackgroundColor = GeneralBackground;
			// Grid cells use the header palette through each column's default style, while the
			// empty area of the grid uses GeneralBackground.
			foreach (DataGridViewColumn child in form.gridAlignmentPoints.Columns)
			{
				child.DefaultCellStyle.ForeColor = HeatherForeColor;
				child.DefaultCellStyle.BackColor = HeatherBackground;
			}

			form.pntooltelescope.BackColor = HeatherBackground;
			form.pntooltelescope.ForeColor = TextForeColor;

			form.TLogVScroll.ThumbColor = ScrollThumbColor;
			form.TLogVScroll.ArrowColor = ScrollArrowColor;
			form.TLogVScroll.ArrowBorderColor = ScrollArrowBorderColor;
			form.TLogVScroll.TrackColor = ScrollTrackColor;
			form.TLogVScroll.BackgroundColor = ScrollBackgroundColor;
			form.TLogVScroll.BorderColor = HeatherBackground;

			form.txtMessagesVScroll.BorderColor = HeatherBackground;
		}

		/// <summary>
		/// This overload uses TextForeColor on GeneralBackground and leaves the container's own
		/// colors unchanged, because docontainer defaults to false.
		/// </summary>
		public void doRecursiveSkin(Control container)
		{
			doRecursiveSkin(container, TextForeColor, GeneralBackground);
		}

		public void doRecursiveSkin(Control container, bool docontainer)
		{
			doRecursiveSkin(container, TextForeColor, GeneralBackground, docontainer);
		}

		/// <summary>
		/// Walks the whole control tree depth-first. Each child takes backcolor and forecolor
		/// unless its Tag is "heather".
		/// </summary>
		public void doRecursiveSkin(Control container, Color forecolor, Color backcolor, bool docontainer = false)
		{
			// foreColor is the color used for each child and is reset on every loop pass. The
			// forecolor parameter stays unchanged and is what gets passed down the tree.
			Color foreColor= forecolor;

			// A container tagged "block" is returned from at once, so neither it nor its
			// descendants are recolored.
			if (container.Tag != null && container.Tag is string && (string)container.Tag == "block")
				return;

			if (docontainer)
			{
				// When docontainer is set, a plain container gets backcolor only. A "heather"
				// container gets both header colors. An untagged UCImageContainer keeps its
				// background and gets forecolor only.
				if (!(container is UCImageContainer) && (container.Tag==null || (string)container.Tag!="heather"))
				{
					container.BackColor = backcolor;
				}
				else if (container.Tag != null && (string)container.Tag == "heather")
				{
					container.BackColor = HeatherBackground;
					container.ForeColor = HeatherForeColor;
				}
				else
					container.ForeColor = forecolor;
			}
			foreach (Control child in container.Controls)
			{
				if (child.Tag != null && child.Tag is string && (string)child.Tag == "block")
				{
				}
				else
				{
					Color clr = backcolor;
					// Header colors apply only to this child. The recursive call below passes the
					// original colors, so the children of a "heather" panel fall back to normal
					// colors unless they are tagged too.
					if (child.Tag != null && child.Tag is string && (string)child.Tag == "heather")
					{
						clr = HeatherBackground;
						foreColor = HeatherForeColor;
					}
					else
					{
						clr = backcolor;
						foreColor = forecolor;
					}
						
					// Buttons become flat with a 1-pixel border in their own background color, so
					// the border blends in. Hover and checked states show ButtonCheckedBackground.
					if (child is Button)
					{
						(child as Button).FlatStyle = FlatStyle.Flat;
						(child as Button).FlatAppearance.BorderColor = clr;
						(child as Button).FlatAppearance.BorderSize = 1;
						(child as Button).FlatAppearance.CheckedBackColor = ButtonCheckedBackground;
						(child as Button).FlatAppearance.MouseOverBackColor = ButtonCheckedBackground;
					}
					else if (child is UCProcessBlock)
					{
						(child as UCProcessBlock).TextForeColor = forecolor;
					}
					// An image container skins itself from this object instead of taking a
					// BackColor.
					if (child is UCImageContainer)
					{
						(child as UCImageContainer).ApplySkin(this);
					}
					else
						child.BackColor = clr;

					child.ForeColor = foreColor;

					// When docontainer is true, this call repaints the child by the same Tag
					// rules, so the background it ends with matches the one set above.
					doRecursiveSkin(child, forecolor, backcolor, docontainer);
				}
			}

		}

		/// <summary>
		/// Every control is given GeneralBackground or colorCntrlBk, and text in colorCntrlTxt.
		/// Buttons also get an image chosen by their Tag.
		/// </summary>
		public void doRecursiveIcon(Control container)
		{
			container.BackColor = GeneralBackground;
			foreach (Control child in container.Controls)
			{
				// Controls tagged "edit" use the input-field colors. All other controls use the
				// general background.
				if (child.Tag != null && child.Tag is string && (string)child.Tag == "edit")
				{
					child.BackColor = colorCntrlBk;
					child.ForeColor = colorCntrlTxt;
				}
				else
				{
					child.BackColor = GeneralBackground;
					child.ForeColor = colorCntrlTxt;
				}
				// Buttons are forced back to GeneralBackground even when tagged "edit", and their
				// border uses the same color so it does not show.
				if (child is Button)
				{
					child.BackColor = GeneralBackground;
					(child as Button).FlatStyle = FlatStyle.Flat;
					(child as Button).FlatAppearance.BorderColor = GeneralBackground;
					(child as Button).FlatAppearance.BorderSize = 1;
					(child as Button).FlatAppearance.CheckedBackColor = ButtonCheckedBackground;
					(child as Button).FlatAppearance.MouseOverBackColor = ButtonCheckedBackground;

					// A button whose Tag matches none of the cases keeps the image it already has.
					if (child.Tag != null && child.Tag is string)
					{
						switch ((string)child.Tag)
						{
							
							case "iconConfig":
								{ (child as Button).Image = (Image)iconSettings32; } break;
							case "iconDarkFrame":
								{ (child as Button).Image = (Image)iconDarkFrame; } break;
							case "iconSelectFolder":
								{ (child as Button).Image= (Image)iconSelectFolder; } break;
							case "iconSave":
								{ (child as Button).Image = (Image)iconSave; } break;
							case "iconOk":
								{ (child as Button).Image = (Image)iconOk; } break;
							// "iconCancel" maps to iconPadHalt, the same image the iconCancel
							// property returns.
							case "iconCancel":
								{ (child as Button).Image = (Image)iconPadHalt; } break;
							
							case "iconCalib":
								{ (child as Button).Image = (Image)iconCalibPulses; } break;
							// The play button reuses the right-arrow pad image.
							case "iconPlay":
								{ (child as Button).Image = (Image)iconPadRight; } break;
							case "iconPause":
								{ (child as Button).Image = (Image)iconPause; } break;
							case "iconRefresh":
								{ (child as Button).Image = (Image)iconRefresh32; } break;
							case "iconGuide2Start":
								{ (child as Button).Image = (Image)iconGuide2Start; } break;
							case "iconSearchStar":
								{ (child as Button).Image = (Image)iconSearchStar; } break;

							case "iconSelectFolderMin":
								{ (child as Button).Image = (Image)iconSelectFolderMin; } break;
							case "iconSaveMin":
								{ (child as Button).Image = (Image)iconSaveMin; } break;
							case "iconAddMin":
								{ (child as Button).Image = (Image)iconAddMin; } break;
							case "iconDeleteMin":
								{ (child as Button).Image = (Image)iconDeleteMin; } break;
						}
					}
				}
				// The walk goes into any child that has children of its own, except NumericUpDown,
				// whose inner parts keep the colors set on the outer control.
				if(child.Controls.Count>0 && !(child is NumericUpDown))
					doRecursiveIcon(child);
			}
		}

	}
}
