/*
 * Runs the title screen: Init loads two resource sets from the record store, applies the saved
 * volume settings and enters the menu state. Update runs once per frame: it advances the frame
 * counters and handles a long pound-key hold, the results of returned dialogs and friend forms,
 * the soft labels, and the select key. The first select press skips the intro; a later one calls
 * StartGame, which starts a new game or continues a saved one. Continuing pushes a
 * friend-selection form and starts a JThread that executes Run, which refreshes server info. While
 * that thread reference is set, Draw shows a connect indicator and registers no touch areas.
 */
using System;
using main;
using kairo.unity.ui;
using java.lang;
using java.util;
using kairo.unity.form;
using kairo.unity.io;
using kairo.unity.graph;
using kairo.common.cfg;
using kairo.unity.surface;
using kairo.unity.surface.view;
using kairo.unity.sound;
using kairo.unity.util;

namespace form
{
	/// <summary>
	/// Implements JRunnable so that StartGame can hand this instance to a JThread, whose Run
	/// executes on that thread while Update and Draw keep running.
	/// </summary>
	public class TitleForm : MyFormBase, JRunnable 
	{
		//--------------
		// 定数
		//--------------
		private const int RESTITLE_SEB_BACK = 0;
		private const int RESTITLE_SEB_BUTTON = 1;
		private const int RESTITLE_SEB_STAR = 2;
		private const int RESTITLE_SEB_TITLE = 3;		

		private const int RESEVENT_SEB_TV00 = 1;
		private const int RESEVENT_SEB_TV01 = 2;
		private const int RESEVENT_SEB_TV02 = 3;
		private const int RESEVENT_SEB_TV03 = 4;
		private const int RESEVENT_SEB_TV04 = 5;
		private const int RESEVENT_SEB_TV05 = 6;
		private const int RESEVENT_SEB_TV06 = 7;
		private const int RESEVENT_SEB_TV07 = 8;		

		// 状態定数。
		private const int STATE_MENU = 0;
		
		// タイトルメニューの定数
		private const int MENU_START = 0;
		private const int MENU_END = 1;

		// ダイアログ
		public const int DLGID_EXIT = 101;

		// 状態。
		private const int THSTATE_NONE = 0;
		private const int THSTATE_RUN = 1;
		private const int THSTATE_SUCCESS = 2;
		private const int THSTATE_FAILURE = 3;
		
		//--------------
		// フィールド
		//--------------
		private AppData apdat_;							// ゲームデータ。
		private Canvas canvas_;
		private FormManager formMan_;
		private ResourceManager resTitle_;
		private ResourceManager resEvents_;

		/// <summary>
		/// Index into softLabels_; only STATE_MENU (0) is defined.
		/// </summary>
		private int state_;								// 状態。 
		private int selMenu_;							// 選択メニューの位置。
		/// <summary>
		/// Shared with Run: on a server failure Run stores an exit dialog here, and Update then
		/// removes every form whatever the answer.
		/// </summary>
		private SubForm dialog_;						// ダイアログ。
		private system.form.FriendForm friendForm_;		// 送信先選択フォーム。
		
		/// <summary>
		/// Drives the intro: the title appears from 50 and the flash sequence is timed from it;
		/// pressing select sets it to 300 to jump past both.
		/// </summary>
		private int titleFrame_;						// タイトルタイマー
		private string[] title = { "スタート" };

		/// <summary>
		/// Counts consecutive frames with pound held; on the 81st such frame Update pushes SpForm,
		/// and any frame without pound resets it to 0.
		/// </summary>
		private int poundPressCount_ = 0;
		private bool star_ = false;

		private int selectSave_ = 0;
		private int currentSave_ = 0;

		public int frame_ = 0;

		public string newGameName_;
		public int newGameFrame1_;
		public int newGameFrame2_;

		/// <summary>
		/// Non-null while the server-refresh thread is pending; Run clears it in finally.
		/// </summary>
		private JThread th_;							// スレッド。
		private int threadState_;		

		/// <summary>
		/// One label pair per state, as indexes into AppData.softLabels_; IsPushSoftLabel(11) and
		/// (2) in Update react to this pair.
		/// </summary>
		private static readonly int[][] softLabels_ = { new[] { 11, 2 } };	// 状態ごとのソフトキーラベルのテキストのID。

		private bool _finishTitleAnim = false;

		private int bgScrollFrame_ = 0;

		/// <summary>
		/// Start time in milliseconds of a touch on component 30; 0 means no hold is being timed.
		/// </summary>
		private long webTouchBegin_;

		//--------------
		// メソッド
		//--------------
		// コンストラクタ。
		public TitleForm() : base(1) 
		{
		}
		
		public override string ToString()
		{
			return "TitleForm:" + state_;
		}
	

		public override bool Init() 
		{
				base.Init();
				apdat_ = AppData.GetInstance();
				canvas_ = Canvas.GetInstance();
				formMan_ = FormManager.GetInstance();

				canvas_.DecideKeyState();

				// Init performs the same loads as LoadResource, but here a load exception is not
				// caught.
				resTitle_ = new ResourceManager(null, null, null, null, null, null, null);
				resTitle_.Load(RecordStore.ReadRecord(1, 2), 3);
				
				resEvents_ = new ResourceManager("img4.inf", "seb4.inf", null, null, null, null, null);
				resEvents_.Load(RecordStore.ReadRecord(1, 4), 3);
				
				newGameName_ = LT("すこやか農園") + "\b";
				
				// Sets the soft labels before state_ is assigned, so ChangeState must see a valid
				// state index.
				ChangeState(STATE_MENU);

				//メニューの選択位置初期化
				selMenu_ = MENU_START;

				// 最後に使ったセーブデータが選択されるように。
				selectSave_ = apdat_.sysSave_.ints[7];
				currentSave_ = apdat_.sysSave_.ints[7];

				// サウンド。
				SoundPlayer sp = SoundPlayer.GetInstance();
				// Stored levels are scaled by 51, so a level of 5 becomes volume 255; a level of 0
				// also mutes the channel.
				sp.SetVolume(0, apdat_.sysSave_.ints[3] * 51);
				sp.SetMute(0, apdat_.sysSave_.ints[3] == 0);
				
				sp.SetVolume(1, apdat_.sysSave_.ints[4] * 51);
				sp.SetMute(1, apdat_.sysSave_.ints[4] == 0);		
				
				
				poundPressCount_ = 0;
				star_ = false;
				
				if (Config.PRINT)
				{
					Log.Info("total:" + JRuntime.GetRuntime().TotalMemory(), null);
				}
				
				if (Config.PRINT)
				{
					Log.Info("free:" + JRuntime.GetRuntime().FreeMemory(), null);
				}
		
			return true;
		}

		public override bool Update()
		{
			base.Update();

			// Nothing runs until the shared common resources exist; Draw makes the same check.
			if (apdat_.resCom_ == null)
				return true;

			// BGM。
			apdat_.PlayBgm(12);

			// Counters are capped at int.MaxValue - 1 via ClampMax, so a long idle never wraps
			// them negative.
			bgScrollFrame_ = AppData.ClampMax(bgScrollFrame_ + 1, int.MaxValue - 1);
			frame_ = AppData.ClampMax(frame_ + 1, int.MaxValue - 1);

			// タイマー。
			titleFrame_ = AppData.ClampMax(titleFrame_ + 1, int.MaxValue - 1);

			#region pound
			// Keeps the previous frame's hold count so the debug branch can detect a release: the
			// count is 0 now but was 1–19 last frame.
			int lastCnt = poundPressCount_;
			if (canvas_.CheckKeyState(Canvas.KEY_POUND))
			{
				poundPressCount_++;
				if (poundPressCount_ > 80)
				{
					return Push(new SpForm());
				}
			}
			else
			{
				poundPressCount_ = 0;
			}
			#endregion

			// メニュー画面。
			if (state_ == STATE_MENU)
			{			
				
				#region デバッグ用。
				// #長→押したと同時に！だとデータリセット。
				// #長を押し続けたままで！→離しだとファイルのフルセーブ。
				if (Config.DEBUG_CMD_DEV && poundPressCount_ == 0 && 0 < lastCnt && lastCnt < 20)
				{
					// Clears bit 1 of system entry 1, zeroes entry 2, wipes the record store,
					// saves the system data again and returns to the boot form.
					if (Config.PTW == false)
					{
						//初回起動フラグをオフ
						apdat_.sysSave_.ints[1] = BitUtil.Off(apdat_.sysSave_.ints[1], 1);
						apdat_.sysSave_.ints[2] = 0;

						RecordStore rs = null;
						try
						{
							rs = RecordStore.OpenRecordStore(1);
							rs.RemoveAllRecord();
							apdat_.SaveSystem();
						}
						catch (Exception e)
						{
							if (Config.PRINT)
							{
								Log.Info(e);
							}
						}
						finally
						{
							// Close errors are swallowed so that the boot form switch below still
							// happens.
							if (rs != null)
							{
								try
								{
									rs.CloseRecordStore();
								}
								catch (Exception)
								{
									// nop.
								}
							}
							rs = null;
						}
						return formMan_.ChangeCurrentForm(apdat_.frmBoot_);					
					}
				}
				#endregion

				// 上下キーによって選択項目を移動。
				const int MENU_MAX = 1;
				// Wraps around, but with MENU_MAX of 1 every result is 0: (0 - 1 + 1) % 1 = 0, so
				// selMenu_ stays MENU_START.
				if (canvas_.CheckKeyRepeat(Canvas.KEY_UP))
				{
					// 一番上になんか止まってないで一番下につながるようにしたよん
					selMenu_ = (selMenu_ - 1 + MENU_MAX) % MENU_MAX;
				}
				if (canvas_.CheckKeyRepeat(Canvas.KEY_DOWN))
				{
					// 一番下になんか止まってないで一番上につながるようにしたよん
					selMenu_ = (selMenu_ + 1 + MENU_MAX) % MENU_MAX;
				}
				
				// フレンド選択フォーム復帰。
				if (friendForm_ != null && friendForm_.type_ == system.form.FriendForm.TYPE_SELECT)
				{
					if (friendForm_.result_ != -1)
					{
						formMan_.ChangeCurrentForm(apdat_.frmGame_);					
					}
					friendForm_ = null;
					return true;
				}

				// ダイアログ終了。
				if (dialog_ != null) 
				{
					// An exit dialog from Run ends the app regardless of the answer; otherwise
					// value1_ tells the dialog's purpose.
					if (dialog_.dialogId_ == DLGID_EXIT)
					{
						dialog_ = null;
						return formMan_.RemoveAllForms();
					}
					else
					{
						// value1_ 0 is the exit confirmation made below; result_ 0 is its first
						// choice, so all forms are removed.
						if (dialog_.value1_ == 0 && dialog_.result_ == 0) 
						{
							dialog_ = null;
							return formMan_.RemoveAllForms();
						}
						// #1ならサイトを開く。
						if (dialog_.value1_ == 1 && dialog_.result_ == 0) 
						{
							dialog_ = null;
							Canvas.OpenBrowser(Config.URL_SITE);
						}
						dialog_ = null;
					}
				}

				// Soft label 2 asks for exit confirmation, and soft label 11 opens the configured
				// site directly.
				if (apdat_.IsPushSoftLabel(2)) 
				{
					dialog_ = SubForm.MakeDialog(LT("ゲームを終了します"), LT("はい\tいいえ"));
					dialog_.value1_ = 0;
					return formMan_.Push(dialog_);				
				}
				else if (apdat_.IsPushSoftLabel(11))
				{
					Canvas.OpenBrowser(Config.URL_SITE);
					return true;
				}
				else if (canvas_.CheckKeyPulse(Canvas.KEY_SELECT))
				{
					// The first press only finishes the intro. With titleFrame_ at 300,
					// GetAnimationFrame gives 290, past the 14-frame flash sequence in Draw. Only
					// a later press starts the game.
					if (!_finishTitleAnim)
					{
						_finishTitleAnim = true;
						titleFrame_ = 300;
					}
					else if (selMenu_ == MENU_START)
					{
						StartGame();
					}
				}
			}
			return true;
		}

		// 続きから。
		private void ContinueGame()
		{
			// An entry of -1 at 6 + slot marks an empty slot. If loading throws, save_ is cleared,
			// which also stops StartGame from launching the server thread.
			if (apdat_.sysSave_.ints[6 + selectSave_] != -1)
			{
				try
				{
					canvas_.UpdateSoftLabel();
					apdat_.LoadGame(selectSave_);
				}
				catch (Exception e)
				{
					apdat_.save_ = null;
					if (Config.PRINT)
					{
						Log.Info(e);
					}
					formMan_.Push(SubForm.MakeDialog(LT("ロードに失敗しました")));
					return;				
				}
				// フレンド選択へ。
				friendForm_ = new system.form.FriendForm(system.form.FriendForm.TYPE_SELECT);
				Push(friendForm_);
			}
			else
			{
				formMan_.Push(SubForm.MakeDialog(LT("セーブデータがありません")));		
			}
		}

		/**
		  * はじめから・・・バトル開始。
		  */
		private void NewGame()
		{
			try
			{
				// On failure save_ is nulled and an error dialog is pushed, so the form stays on
				// the title screen; the game form is entered only on success.
				apdat_.NewGame(selectSave_, newGameName_);
			}
			catch (Exception e)
			{
				apdat_.save_ = null;
				if (Config.PRINT)
				{
					Log.Info(e);
				}
				apdat_.save_ = null;
				Push(SubForm.MakeDialog(LT("ゲーム開始に失敗しました"))); 
				return;
			}
			
			formMan_.ChangeCurrentForm(apdat_.frmGame_);		
		}	

		//--------------
		// 描画メソッド
		//--------------

		public override void Draw(Graphics g)
		{
			base.Draw(g);

			if (apdat_.resCom_ == null)
				return;

			// 背景。
			for (var i = 0; i < 2; i++)
			{
				// Two copies of each layer are drawn 240 pixels apart and scrolled by draw_ modulo
				// 240. The star layer moves four times faster: draw_ of 100 gives offset 50 for
				// the back layer and 200 for the stars.
				for (var j = 0; j < view_.GetGameWidth(); j += 104)
				{
					var xx = 240 * i - draw_/2 % 240;
					resTitle_.seb[RESTITLE_SEB_BACK].DrawFrame(g, view_.GetGameWidth()/2, xx,
											resTitle_.img, 0, -1);

					var yy = 240 * i - draw_*2 % 240;
					resTitle_.seb[RESTITLE_SEB_STAR].DrawFrame(g, j, yy,
											resTitle_.img, 0, -1);
				}
			}

			// タイトル。
			var frame = GetAnimationFrame(titleFrame_, 10, 1);
			if (titleFrame_ >= 50)
			{
				int y0 = 25;
				// The title eases in from -135 toward y0, timed from frame 50. Once the intro is
				// finished it bobs by 0 or 1 pixel, switching every 12 frames.
				var y = kairo.unity.graph.Graph.Easing(-135, y0, 50, titleFrame_ - 50, 80);
				
				//上下させる
				if (_finishTitleAnim)
				{
					y += titleFrame_ / 12 % 2;
				}

				apdat_.DrawSebScale2(g, view_.GetGameWidth()/2, y,
					resTitle_.seb[RESTITLE_SEB_TITLE], 0, 50, null, null);
				
				if (y == 10)
					_finishTitleAnim = true;
			}

			g.SetOrigin(0, 0);
			
			// Six equipment items are drawn along the bottom, three from the left and three from
			// the right, 35 pixels apart, animated at half the title rate.
			apdat_.equipData_[2].DrawTitle(g, 60, view_.GetGameHeight() - 16, 149, titleFrame_ / 2);
			apdat_.equipData_[1].DrawTitle(g, 60 + 35, view_.GetGameHeight() - 16, 149, titleFrame_ / 2);
			apdat_.equipData_[0].DrawTitle(g, 60 + 70 , view_.GetGameHeight() - 16, 149, titleFrame_ / 2);

			apdat_.equipData_[3].DrawTitle(g, view_.GetGameWidth() - 60, view_.GetGameHeight() - 16, 150, titleFrame_ / 2);
			apdat_.equipData_[4].DrawTitle(g, view_.GetGameWidth() - 60 - 35, view_.GetGameHeight() - 16, 150, titleFrame_ / 2);
			apdat_.equipData_[115].DrawTitle(g, view_.GetGameWidth() - 60 - 70, view_.GetGameHeight() - 16, 150, titleFrame_ / 2);


			DrawTVWaku(g, 0, 0, view_.GetGameWidth(), view_.GetGameHeight(), resEvents_.seb[RESEVENT_SEB_TV00]);
			g.SetColor(AppData.COLOR_BLACK);
			// The screen area inside the frame follows frame: 0 shows a gray gradient; 1–6 adds a
			// 24-pixel light band easing down inside a clip; 7–10 is white; 11–14 is black at
			// reduced alpha; later frames add nothing. For example, titleFrame_ 18 gives frame 8,
			// which is white.
			if (frame == 0)
			{
				AppData.DrawGradation(g, 20, 20, view_.GetGameWidth() - 40, view_.GetGameHeight() - 18 - 21, 
									Graphics.GetColorOfRGB(156, 156, 156),
									Graphics.GetColorOfRGB(79, 79, 79));
			}
			else if (frame <= 6)
			{
				AppData.DrawGradation(g, 20, 20, view_.GetGameWidth() - 40, view_.GetGameHeight() - 18 - 21, 
									Graphics.GetColorOfRGB(156, 156, 156),
									Graphics.GetColorOfRGB(79, 79, 79));
									
				g.ClipRect(20, 20, view_.GetGameWidth() - 40, view_.GetGameHeight() - 18 - 21, true);
				int yy = kairo.unity.graph.Graph.Easing(20, view_.GetGameHeight(), 6, frame, 0);
				AppData.DrawGradation(g, 20, yy, view_.GetGameWidth() - 40, 12, Graphics.GetColorOfRGB(176, 174, 158), Graphics.GetColorOfRGB(255,246,181));
				AppData.DrawGradation(g, 20, yy + 12, view_.GetGameWidth() - 40, 12, Graphics.GetColorOfRGB(255,246,181), Graphics.GetColorOfRGB(176, 174, 158));	
				g.PopClip();
			}
			else if (frame <= 10)
			{
				g.SetColor(AppData.COLOR_WHITE);
				g.FillRect(20, 20, view_.GetGameWidth() - 40, view_.GetGameHeight() - 18 - 21);
			}
			else if (frame <= 14)
			{
				g.SetRenderMode(1, 128, 127);
				g.SetColor(AppData.COLOR_BLACK);
				g.FillRect(20, 20, view_.GetGameWidth() - 40, view_.GetGameHeight() - 18 - 21);
				g.SetRenderMode(0, 255, 0);
			}

			g.SetColor(Graphics.GetColorOfRGB(61, 68, 60));
			g.DrawString("ver" + 2 + "." + StringUtil.FormatString(JString.ValueOf(3), 2, '0'), 24, 22);

			// The friend ID string is parsed as a long, then shown with comma grouping.
			string id = AppData.CommaSeparate(JLong.ParseLong(system.friend.MyFriend.GetInstance().GetFriendID()));
			g.DrawString(LT("MyID", id), view_.GetGameWidth() - 24, 22, 4);			
		
			if (state_ == STATE_MENU)
			{
				if (_finishTitleAnim)
				{
					if (state_ == STATE_MENU)
					{
						var r = resTitle_.seb[RESTITLE_SEB_BUTTON].GetBoundingRect();		
						resTitle_.seb[RESTITLE_SEB_BUTTON].DrawFrame(g, view_.GetGameWidth() / 2 - r[2] / 2, view_.GetGameHeight() - 82,
											resTitle_.img, 0, -1);
						// Touch areas are registered only when no server thread is pending. After
						// the intro the whole screen is one touch area; before it, only component
						// 2 is added.
						if (th_ == null)
							GameView.AddTouch(g, 0, 0, 0, view_.GetGameWidth(), view_.GetGameHeight());
					}	
				}
				else
				{
					if (th_ == null)
						GameView.AddTouch(2);
				}

				if (Config.DEBUG && Config.SHOW_DEBUG && !formMan_.IsCapturing())
				{
					g.SetColor(Graphics.GetColorOfRGB(255, 0, 0));
					g.DrawString("DEBUG MODE", 238, 39, 4);
					g.DrawStringBold("2016/07/20 14:02:35", view_.GetGameWidth() - 2, 39,
								 Graphics.GetColorOfRGB(255, 255, 255), 4);
				}
			}

			if (star_)
			{
				g.SetColor(Graphics.GetColorOfRGB(255, 0, 0));
				g.DrawString(LT("☆"), 2, 16);
			}

			// ライト版。
			if (Config.TRIAL_VERSION)
			{
				g.SetColor(Graphics.GetColorOfRGB(255, 255, 255));
				g.DrawStringBold(LT("Lite版"), 235, 5,
							 	Graphics.GetColorOfRGB(0, 0, 0), 4);
			}

			resEvents_.seb[RESEVENT_SEB_TV05].DrawFrame(g, view_.GetGameWidth()/2, view_.GetGameHeight()-4, resEvents_.img, 0, -1);
			if(frame>0)
				resEvents_.seb[RESEVENT_SEB_TV06].DrawFrame(g, view_.GetGameWidth()/2+142, view_.GetGameHeight()-5, resEvents_.img, 0, -1);

			apdat_.DrawSoftMenu(g, canvas_.GetSoftLabelL(), canvas_.GetSoftLabelR());
			
			// Indicates the server refresh running on th_.
			if (th_ != null)
			{
				system.form.ConnectForm.DrawConnect(g);
			}

		}

		public override bool Resume()
		{
			base.Resume();
			return true;
		}
		
		public override bool Finish()
		{
			base.Finish();

			// Finish releases the same two resource sets as DisposeResource and nulls them, so a
			// second call is harmless.
			if (resTitle_ != null)
				resTitle_.Dispose();
			resTitle_ = null;

			if (resEvents_ != null)
				resEvents_.Dispose();
			resEvents_ = null;

			return true;
		}


		//--------------
		// ユーティリティメソッド
		//--------------

		// 状態変更。
		private void ChangeState(int state)
		{				
			// state must be a valid index into softLabels_, which holds only the STATE_MENU entry;
			// a null entry leaves the labels unchanged.
			int[] labels = softLabels_[state];
			if (labels != null)
			{
				SetSoftLabel(AppData.softLabels_[labels[0]], AppData.softLabels_[labels[1]], null, null);			
			}
			state_ = state;
		}
		

		public override int GetTouchValue(int type, int index)
		{
			// The upper 16 bits of type pick the component group. For example, 0x30005 masks to
			// 0x30000, which reads selMenu_; other groups go to the base with the masked id.
			int id = (int) (type & 0xFFFF0000L);
			
			switch (id)
			{
			case 0x30000: 
				return selMenu_;
			}
			return base.GetTouchValue(id, index);
		}
		
		public override void SetTouchValue(int type, int value)
		{
			int id = (int) (type & 0xFFFF0000L);
			switch (id)
			{
			case 0x30000: 
			{
				this.selMenu_ = value;
				break;
			}
			default: 
			{
				base.SetTouchValue(id, value);
				break;
			}
			}
		}
				
		public override bool OnTouchEvent(TouchEvent e)
		{
			TouchComponent c = e.component;
			// Component 2 with value 1000 opens billing for item 1, and value 1001 opens a random
			// friend's form. Both act only on event type 5 and return false, as do the component
			// 30 cases; all other components return true.
			if (c.id == 2 && c.value == 1000)
			{
				if (e.type == 5)
				{
					system.billing.MyBilling billing = system.billing.MyBilling.GetInstance();					
					var formBilling = new system.form.BillingForm(3);
					formBilling.item_ = billing.GetItem(1);
					Push(formBilling);
				}
				return false;
			}
			else if (c.id == 2 && c.value == 1001)
			{
				if (e.type == 5)
				{
					system.friend.ui.FriendData ui = system.friend.ui.FriendData.GetInstance();
					system.form.FriendForm formFriend = ui.GetCurrentForm(ui.GetRandomFriend());
					Push(formFriend);
					FormManager.GetInstance().DrawAllForms();
				}
				return false;
			}
			else if (c.id == 30)
			{
				if (e.type == 5)
				{
					Canvas.OpenBrowser(Config.URL_SITE);
				}
				
				// Holding component 30 is timed: event 0 records the start time. Event 13 pushes
				// SpForm once more than 5000 ms have passed, provided the touch is the first touch
				// and the top form has id 1, which is this form's id from the base constructor.
				// Events 10 and 6 cancel the timing.
				FormManager formMan = FormManager.GetInstance();
				FormBase f = formMan.GetTopForm();
				if (e.type == 0)
				{
					webTouchBegin_ = JSystem.CurrentTimeMillis();
				}
				if (e.type == 13 && webTouchBegin_ > 0L && view_.CheckFirstTouch(c.id) && f.GetId() == 1 && JSystem.CurrentTimeMillis() - webTouchBegin_ > 5000L)
				{
					webTouchBegin_ = 0L;
					formMan.Push(new SpForm());
				}
				if (e.type == 10 || e.type == 6)
				{
					webTouchBegin_ = 0L;
				}
				
				return false;
			}			
			return true;
		}

		// [COMMON]
		// テレビフレーム描画。
		public int[] DrawTVWaku(Graphics g, int x, int y, int w, int h, Seb seb)
		{
			// Draws 4-pixel black strips past the right and bottom edges before the frame sprites.
			g.SetColor(AppData.COLOR_BLACK);
			g.FillRect(x+w-2, y, 4, h + 4);
			g.FillRect(x, y+h-2, w + 4, 4);

			// Sprite entries [4] and [5] are width and height. Frames 0, 2, 5 and 7 are the
			// corners, and 1, 3, 4 and 6 the edges repeated between them; the +1 makes the edges
			// overlap the corners by a pixel.
			var sp = seb.GetSprite(0, 0); var wWaku0 = sp[4];var hWaku0 = sp[5];
			sp = seb.GetSprite(2, 0); var wWaku2 = sp[4];var hWaku2 = sp[5];
			sp = seb.GetSprite(5, 0); var hWaku5 = sp[5];
			sp = seb.GetSprite(7, 0); var wWaku7 = sp[4];

			int l, t, r, b;
			l = x; r = l + w;
			t = y; b = t + h;
			w = r - l;
			h = b - t;

			// [THEME]
			seb.DrawFrame(g, l, t, seb.GetManager().img, 0, -1);
			apdat_.DrawSebRepeat(g, l + wWaku0, t, seb, 1, w - wWaku0 - wWaku2 + 1, (seb.GetSprite(1, 0))[5]);
			seb.DrawFrame(g, r-wWaku2, t, seb.GetManager().img, 2, -1);
			apdat_.DrawSebRepeat(g, l, t + hWaku0, seb, 3, (seb.GetSprite(3, 0))[4], h - hWaku0 - hWaku2 + 1);
			apdat_.DrawSebRepeat(g, r - wWaku2, t + hWaku0, seb, 4, (seb.GetSprite(4, 0))[4], h - hWaku0 - hWaku2 + 1);
			seb.DrawFrame(g, l, b - hWaku5, seb.GetManager().img, 5, -1);
			apdat_.DrawSebRepeat(g, l + wWaku0, b - hWaku5, seb, 6, w - wWaku0 - wWaku7 + 1, (seb.GetSprite(6, 0))[5]);
			seb.DrawFrame(g, r-wWaku7, b - hWaku5, seb.GetManager().img, 7, -1);

			// Returns the rectangle as given; l, t, w and h are just x, y, w and h recomputed.
			return new[] { l, t, w, h };
		}
	 
		// [COMMON] 
		// グラフィックアニメパターンの計算
		public int GetAnimationFrame(int frame, int span, int index)
		{
			// Subtracts span * index frames and floors at 0. Frame 25 with span 10 and index 1
			// gives 15; frame 5 gives 0.
			var frame2 = frame - span * index;
			if(frame2 < 0)
				frame2 = 0;
			return frame2;
		}

		// 試験的にメソッド化
		public void LoadResource()
		{
			// Performs the same loads as Init, but a failure is logged rather than propagated,
			// which can leave either field null.
			try
			{
				resTitle_ = new ResourceManager(null, null, null, null, null, null, null);
				resTitle_.Load(RecordStore.ReadRecord(1, 2), 3);
				
				resEvents_ = new ResourceManager("img4.inf", "seb4.inf", null, null, null, null, null);
				resEvents_.Load(RecordStore.ReadRecord(1, 4), 3);
			}
			catch (Exception e)
			{
				Log.Info(e);
			}
		}

		public void DisposeResource()
		{
			if (resTitle_ != null)
				resTitle_.Dispose();
			resTitle_ = null;

			if (resEvents_ != null)
				resEvents_.Dispose();
			resEvents_ = null;
		}

		public bool StartGame()
		{
			// A new game starts when no friend is registered or the chosen slot is empty;
			// otherwise the slot is loaded, and only if save_ is then set does the server thread
			// start.
			if (!system.friend.ui.FriendData.GetInstance().CheckRegistFriend() || apdat_.sysSave_.ints[6 + selectSave_] == -1)
			{
				NewGame();
			}
			else
			{
				ContinueGame();

				if (apdat_.save_ != null)
				{
					th_ = new JThread(this);
					th_.Start();
				}
			}

			return true;
		}

		public void Run()
		{
			try
			{
				// On a false result every form is removed and an exit dialog tagged DLGID_EXIT is
				// pushed. It is also kept in dialog_, so Update, when it next runs, removes all
				// forms.
				bool result = apdat_.RefreshServerInfo();
				if (result == false)
				{
					// サーバー情報取得失敗
					formMan_.RemoveAllForms();
					dialog_ = SubForm.MakeDialog(Language.TranslateText("通信を許可し電波状態を確認して下さい。", true));
					dialog_.dialogId_ = DLGID_EXIT;
					formMan_.Push(dialog_);
					threadState_ = THSTATE_FAILURE;
				}
				else
				{
					threadState_ = THSTATE_SUCCESS;
				}
				th_ = null;
			}
			catch (Exception e)
			{
				if (Config.PRINT)
				{
					Log.Info(e);
				}
				// An exception shows the pending HTTP error text instead of the exit dialog.
				Push(MyFormBase.MakeErrorDialog(kairo.unity.io.Http.PopErrorText(), null));
				threadState_ = THSTATE_FAILURE;
			}
			finally
			{
				// Clearing th_ here ends the connect indicator in Draw and lets touch areas be
				// registered again.
				th_ = null;
			}
		}


		public override int GetHashCode()
		{
			return base.GetHashCode();
		}

	}
}
