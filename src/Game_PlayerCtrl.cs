/*
 * Drives one moving object on a wrapping tile field: the player Kiuri (pln 0), one of seven Yakiu
 * enemy types (1–7), or a shot (8 from Kiuri, 9 from a Yakiu). PBorn must be called first: it
 * caches the renderer and scene scripts and sets type, position, speed, tag and collider radius.
 * Each Update, while Game_FinishJudge reports play running and unpaused, moves the object against
 * Game_StageInit.fld, handles food, shooting and hit and invulnerability countdowns, wraps
 * coordinates, places the transform relative to the Game_FieldScrl scroll origin and picks a
 * sprite. Kiuri publishes its position in Game_FieldScrl.myx/myy, which Yakiu read to chase and
 * aim. Contacts are resolved in OnTriggerStay2D only from Kiuri's and Kiuri's shots' side, which
 * set other objects' counters through SetDie.
 */
using UnityEngine;

// キウリ＆焼きうりコントローラ
public class Game_PlayerCtrl : MonoBehaviour {
	// 変数
	int pln;         // 0:Kiuri 1-7:Yakiu 8:Kiuriの弾 9:Yakiuの弾
	/// <summary>
	/// Foot position in map pixels. At the end of each Update it is wrapped into 0 ≤ plx &lt;
	/// fldw*16 and 0 ≤ ply &lt; fldh*16.
	/// </summary>
	int plx;         // ｘ座標　足もと
	int ply;         // ｙ座標　足もと
	/// <summary>
	/// Recomputed every frame for characters and forced true for shots. It also selects the walking
	/// sprites.
	/// </summary>
	bool plr;        // 移動継続中フラグ
	/// <summary>
	/// For shots this holds the 0–31 direction index passed to PBorn, used as the row of
	/// Game_PlayerBorn.b_an.
	/// </summary>
	int plh;         // 移動方向　0:↑ 1:↓ 2:← 3:→
	/// <summary>
	/// Characters take this many one-pixel steps per frame. Shots multiply it by their b_an
	/// direction components.
	/// </summary>
	int pls;         // 移動速度
	/// <summary>
	/// Shot countdown: set to 5 when a shot starts and decremented once per frame. The shot fires
	/// when it reaches 2, and character movement is blocked while it is above zero.
	/// </summary>
	int pla;         // 射撃間隔カウンタ
	/// <summary>
	/// Set to 20 by a hit, or to 1 to remove a shot, then counted down once per frame. At zero
	/// Kiuri gets 40 frames of plm, and any other object is destroyed.
	/// </summary>
	int pld;         // やられカウンタ
	/// <summary>
	/// While nonzero, Kiuri ignores Yakiu and enemy shots, a Yakiu cannot be kicked or shot, and a
	/// shot survives its own hits. Characters are drawn at half alpha.
	/// </summary>
	int plm;         // 無敵時間カウンタ
	/// <summary>
	/// Aim vector in pixels. Only its angle matters: it becomes one of 32 directions when the shot
	/// fires.
	/// </summary>
	Vector2 plat;    // 射撃レティクル
	/// <summary>
	/// Cycles through 0–11. anic/3 gives a walking frame from 0 to 3, each held for three frames.
	/// </summary>
	int anic;        // アニメーションカウンタ

	// 外部パラメータ設定
	public Sprite[] Kiuri_Chr;  // キウリパターン
	public Sprite[] Yakiu_Chr;  // 焼きうりパターン
	public Sprite[] Ball_Chr;   // 弾パターン

	/// <summary>
	/// Filled in by PBorn through GameObject.Find. Update and OnTriggerStay2D call into them, so
	/// PBorn has to run before either.
	/// </summary>
	SpriteRenderer plSR;       // スプライトレンダラー
	Game_PlayerBorn plpEB;     // プレイヤー管理スクリプト
	Game_FinishJudge bgFJ;     // クリア判定スクリプト
	BGParent mainBGP;          // マップ管理スクリプト
	SoundManager soundM;       // SEスクリプト


	// 毎フレーム処理
	void Update() {
		// 変数
		int ai;      // ループ用
		// Turn choice for a Yakiu at a tile centre. 9–12 mean up, down, left and right toward
		// Kiuri. Random values 3 and 4 mean a side turn. Other values keep the heading, so
		// Random.Range(0,5) keeps it 3 times in 5.
		int ad=0;    // 方向転換の選択
		int at;      // 表示用ｘ座標
		int[] ylo=new int[2];     // キウリ、焼きうりの位置の差
		// Tile values under three edge points (corner, centre, corner) on each of the four sides.
		// They are refreshed before every one-pixel step.
		int[,] playa=new int[4,3];  // プレイヤー下地座標　ai:進行方向　at:ループ

		int ancs;    // 射撃方向

		// プレイヤーの動き
		if(Game_FinishJudge.gamef==1 && Game_FinishJudge.pausef==false && Game_FinishJudge.playwc==0) {
			// やられ中でなければ移動する
			if(pld<=0) {
				// Types 0–7 walk on the grid. Types 8 and 9 are shots flying along b_an.
				if(pln<8) {
					// 移動継続中か、射撃間隔カウント切れか
					if(pla<=0) {
						// Kiuri walks only while a direction button is held. A Yakiu always walks
						// unless a shot countdown is running.
						if(pln==0) {
							if((Game_GetButton.btn[0,0]==true)||(Game_GetButton.btn[0,1]==true)||
							   (Game_GetButton.btn[0,2]==true)||(Game_GetButton.btn[0,3]==true)) {
								// 移動継続
								plr=true;
							} else {
								// 移動停止
								plr=false;
							}
						} else {
							plr=true;
						}
					} else {
						// アニメーション継続
						plr=false;
					}

					// 移動処理
					for(ai=0; ai<pls&&plr==true; ai++) {

						// 下地判定
						// ※移動を阻害するのは、1-21:黒、27-29:白、31:壁
						playa[0,0]=Game_StageInit.fld[((ply-9+(Game_StageInit.fldh)*16)/16)%(Game_StageInit.fldh)  * Game_StageInit.fldw + ((plx-8+(Game_StageInit.fldw)*16)/16)%Game_StageInit.fldw];
						// Each lookup adds fldh*16 or fldw*16 before dividing, so negative offsets
						// stay non-negative, then wraps with %. With fldw=32, plx=3 and offset -8:
						// (3-8+512)/16=31, so column 31. Up samples row ply-9, down ply+8, left
						// column plx-9, right plx+8, covering x-8..x+7 and y-8..y+7. A tile blocks
						// when it is 1–21 and its value mod 3 is not 1: 2 and 3 block, 1, 4 and 7
						// do not.
						playa[0,1]=Game_StageInit.fld[((ply-9+(Game_StageInit.fldh)*16)/16)%(Game_StageInit.fldh)  * Game_StageInit.fldw + ((plx+(Game_StageInit.fldw)*16)/16)%Game_StageInit.fldw];
						playa[0,2]=Game_StageInit.fld[((ply-9+(Game_StageInit.fldh)*16)/16)%(Game_StageInit.fldh)  * Game_StageInit.fldw + ((plx+7+(Game_StageInit.fldw)*16)/16)%Game_StageInit.fldw];
						playa[1,0]=Game_StageInit.fld[((ply+8+(Game_StageInit.fldh)*16)/16)%(Game_StageInit.fldh)  * Game_StageInit.fldw + ((plx-8+(Game_StageInit.fldw)*16)/16)%Game_StageInit.fldw];
						playa[1,1]=Game_StageInit.fld[((ply+8+(Game_StageInit.fldh)*16)/16)%(Game_StageInit.fldh)  * Game_StageInit.fldw + ((plx+(Game_StageInit.fldw)*16)/16)%Game_StageInit.fldw];
						playa[1,2]=Game_StageInit.fld[((ply+8+(Game_StageInit.fldh)*16)/16)%(Game_StageInit.fldh)  * Game_StageInit.fldw + ((plx+7+(Game_StageInit.fldw)*16)/16)%Game_StageInit.fldw];
						playa[2,0]=Game_StageInit.fld[((ply-8+(Game_StageInit.fldh)*16)/16)%(Game_StageInit.fldh)  * Game_StageInit.fldw + ((plx-9+(Game_StageInit.fldw)*16)/16)%Game_StageInit.fldw];
						playa[2,1]=Game_StageInit.fld[((ply+(Game_StageInit.fldh)*16)/16)%(Game_StageInit.fldh)  * Game_StageInit.fldw + ((plx-9+(Game_StageInit.fldw)*16)/16)%Game_StageInit.fldw];
						playa[2,2]=Game_StageInit.fld[((ply+7+(Game_StageInit.fldh)*16)/16)%(Game_StageInit.fldh)  * Game_StageInit.fldw + ((plx-9+(Game_StageInit.fldw)*16)/16)%Game_StageInit.fldw];
						playa[3,0]=Game_StageInit.fld[((ply-8+(Game_StageInit.fldh)*16)/16)%(Game_StageInit.fldh)  * Game_StageInit.fldw + ((plx+8+(Game_StageInit.fldw)*16)/16)%Game_StageInit.fldw];
						playa[3,1]=Game_StageInit.fld[((ply+(Game_StageInit.fldh)*16)/16)%(Game_StageInit.fldh)  * Game_StageInit.fldw + ((plx+8+(Game_StageInit.fldw)*16)/16)%Game_StageInit.fldw];
						playa[3,2]=Game_StageInit.fld[((ply+7+(Game_StageInit.fldh)*16)/16)%(Game_StageInit.fldh)  * Game_StageInit.fldw + ((plx+8+(Game_StageInit.fldw)*16)/16)%Game_StageInit.fldw];


						// 移動位置確定
						if(pln==0) {
						// キウリの場合は移動スティック

							// 移動スティックからの方向チェック
							if((Game_GetButton.btn[0,1]==true)) { plh=0; }
							// The checks run in order, so when several buttons are held the later
							// one wins: btn[0,3] over [0,2] over [0,0] over [0,1]. A blocking
							// corner in the chosen direction ends all remaining steps this frame.
							if((Game_GetButton.btn[0,0]==true)) { plh=1; }
							if((Game_GetButton.btn[0,2]==true)) { plh=2; }
							if((Game_GetButton.btn[0,3]==true)) { plh=3; }

							// 進行方向の下地を判定する
							// 動ける場合は、移動先を書き込んで終了する
							if((playa[plh,0]>=1 && playa[plh,0]<22 && playa[plh,0]%3!=1) ||
							   (playa[plh,2]>=1 && playa[plh,2]<22 && playa[plh,2]%3!=1)) {
								// 移動不可のため、何もしない
								break;

							// エサチェック
							} else if(22<=playa[plh,1] && playa[plh,1]<27) {
								// Food is read only from the centre point ahead. 26 adds a life
								// and 22–25 start a timed item. Either way the step still moves
								// onto the tile.
								if(playa[plh,1]==26) {
									// ばんさんエサ
									soundM.sePlay(8, 0.75f);
									Game_FinishJudge.zanki++;
									bgFJ.DrawZanki(Game_FinishJudge.zanki);
								} else {
									// その他エサ
									soundM.sePlay(7, 0.75f);
									// Tiles 22..25 map to BGM 9..12 and to itn 1..4. itt is set to
									// 500 ticks of 3 frames.
									soundM.bgmPlay(playa[plh,1]-13,0.5f);
									Game_FinishJudge.itn=playa[plh,1]-21;
									Game_FinishJudge.itt=10*50;
									// Only item 1 needs an immediate call here. Items 2, 3 and 4
									// act through checks of itn in the sprite code and in
									// OnTriggerStay2D.
									switch(Game_FinishJudge.itn) {
									// ドキドキ
									case 1:
										plpEB.SpeedCEnemys(true);
										break;
									// にやにや
									case 2:
										break;
									// りゅうせいぐん
									case 3:
										break;
									// とびはね
									case 4:
										break;
									}
								}
								// Every food, including 26, adds 10 points.
								Game_FinishJudge.score+=10;
								bgFJ.DrawScore(Game_FinishJudge.score);
								
								// 指定位置の下地を書き換える
								for(ai=0; ai<Game_StageInit.flditc; ai++) {
									// Every position listed in fldit is rewritten, not only the
									// eaten tile. The new value (stage/3)*3+1 leaves remainder 1
									// mod 3, so it never blocks; for example, stage 4 gives 4.
									Game_StageInit.fld[Game_StageInit.fldit[ai,1]*Game_StageInit.fldw+Game_StageInit.fldit[ai,0]]=(Game_FinishJudge.stage/3)*3+1;
									mainBGP.SetChip(Game_StageInit.fldit[ai,0],Game_StageInit.fldit[ai,1],(Game_FinishJudge.stage/3)*3+1,1.0f,1.0f,1.0f);
									// The map is also drawn shifted by fldw columns and fldh rows.
									// Tiles with a coordinate below 15 get those shifted copies
									// updated as well.
									if(Game_StageInit.fldit[ai,1]<15) {
										mainBGP.SetChip(Game_StageInit.fldit[ai,0],Game_StageInit.fldit[ai,1]+Game_StageInit.fldh,(Game_FinishJudge.stage/3)*3+1,1.0f,1.0f,1.0f);
									}
									if(Game_StageInit.fldit[ai,0]<15) {
										mainBGP.SetChip(Game_StageInit.fldit[ai,0]+Game_StageInit.fldw,Game_StageInit.fldit[ai,1],(Game_FinishJudge.stage/3)*3+1,1.0f,1.0f,1.0f);
									}
									if(Game_StageInit.fldit[ai,1]<15 && Game_StageInit.fldit[ai,0]<15) {
										mainBGP.SetChip(Game_StageInit.fldit[ai,0]+Game_StageInit.fldw,Game_StageInit.fldit[ai,1]+Game_StageInit.fldh,(Game_FinishJudge.stage/3)*3+1,1.0f,1.0f,1.0f);
									}
								}
							}
						} else {
							// 焼きうりの場合はプログラム移動

							// 方向が塞がっていたら、方向転換する 0:↑ 1:↓ 2:← 3:→

							// 移動不可なら方向転換する
							if(pln!=5 && pln!=7) {
								// Types other than 5 and 7 reverse when either corner ahead
								// blocks. Types 5 and 7 never test walls here or in the turns
								// below, so they pass through them.
								if((playa[plh,0]>=1 && playa[plh,0]<22 && playa[plh,0]%3!=1) ||
								   (playa[plh,2]>=1 && playa[plh,2]<22 && playa[plh,2]%3!=1)) {
									switch(plh) {
									case 0: plh=1; break;
									case 1: plh=0; break;
									case 2: plh=3; break;
									case 3: plh=2; break;
									}
								}
							}

							// タイミングチェック
							if(plx%16==8 && ply%16==8) {
								// 方向転換する

								// 移動方向確定
								if(pln==1 || pln==2 || pln==4 || pln==7) {
									// ランダム
									ad=Random.Range(0,5);
								} else if(pln==3 || pln==5) {
									// キウリを向く

									// キウリとの位置の差をとる
									ylo[0]=Game_FieldScrl.myx-plx;
									// Wraps the x gap into [-fldw*8, fldw*8) so the shorter way
									// round is used. With fldw=32, myx=500 and plx=10, the gap 490
									// becomes -22.
									if(ylo[0]< Game_StageInit.fldw*-8) {
										ylo[0]+=Game_StageInit.fldw*16;
									} else if(ylo[0]>=Game_StageInit.fldw*8) {
										ylo[0]-=Game_StageInit.fldw*16;
									}
									ylo[1]=Game_FieldScrl.myy-ply;
									if(ylo[1]< Game_StageInit.fldh*-8) {
										ylo[1]+=Game_StageInit.fldh*16;
									} else if(ylo[1]>=Game_StageInit.fldh*8) {
										ylo[1]-=Game_StageInit.fldh*16;
									}

									// 差のもっとも大きいほうを優先する
									if(Mathf.Abs(ylo[0])-Mathf.Abs(ylo[1])>=0) {
										// The axis with the larger gap wins, with ties going to x.
										// For example, ylo=(-22,40) compares 22 with 40 and picks
										// down (10).
										if(ylo[0]<0) {
											ad=11;
										} else {
											ad=12;
										}
									} else {
										if(ylo[1]<0) {
											ad=9;
										} else {
											ad=10;
										}
									}
								} else if(pln==6) {
									// とびはね　移動方向なしのランダム
									ad=Random.Range(2,5);
								}

								// 移動方向転換処理

								// 上下移動中
								if(plh<2) {
									// While moving vertically, 3 turns left and 4 turns right;
									// 9–12 may pick any direction. A turn happens only if both
									// corners on that side are open, unless the type is 5 or 7.
									// Values 0–2 match no case, so the heading is kept.
									switch(ad) {
									// 右
									case 12:
									case 4:
									case 6:
									case 8:
										if(pln==5 || pln==7 || ((1>playa[3,0] || playa[3,0]>=22 || playa[3,0]%3==1) && (1>playa[3,2] || playa[3,2]>=22 || playa[3,2]%3==1))) {
											plh=3;
										}
										break;
									// 左
									case 11:
									case 3:
									case 5:
									case 7:
										if(pln==5 || pln==7 || ((1>playa[2,0] || playa[2,0]>=22 || playa[2,0]%3==1) && (1>playa[2,2] || playa[2,2]>=22 || playa[2,2]%3==1))) {
											plh=2;
										}
										break;
									// 上
									case 9:
										if(pln==5 || pln==7 || ((1>playa[0,0] || playa[0,0]>=22 || playa[0,0]%3==1) && (1>playa[0,2] || playa[0,2]>=22 || playa[0,2]%3==1))) {
											plh=0;
										}
										break;
									// 下
									case 10:
										if(pln==5 || pln==7 || ((1>playa[1,0] || playa[1,0]>=22 || playa[1,0]%3==1) && (1>playa[1,2] || playa[1,2]>=22 || playa[1,2]%3==1))) {
											plh=1;
										}
										break;
									}
								} else {
									// While moving horizontally the same scheme maps 3 to up and 4
									// to down.
									switch(ad) {
									// 上
									case 9:
									case 3:
									case 5:
									case 7:
										if(pln==5 || pln==7 || ((1>playa[0,0] || playa[0,0]>=22 || playa[0,0]%3==1) && (1>playa[0,2] || playa[0,2]>=22 || playa[0,2]%3==1))) {
											plh=0;
										}
										break;
									// 下
									case 10:
									case 4:
									case 6:
									case 8:
										if(pln==5 || pln==7 || ((1>playa[1,0] || playa[1,0]>=22 || playa[1,0]%3==1) && (1>playa[1,2] || playa[1,2]>=22 || playa[1,2]%3==1))) {
											plh=1;
										}
										break;
									// 左
									case 11:
										if(pln==5 || pln==7 || ((1>playa[2,0] || playa[2,0]>=22 || playa[2,0]%3==1) && (1>playa[2,2] || playa[2,2]>=22 || playa[2,2]%3==1))) {
											plh=2;
										}
										break;
									// 右
									case 12:
										if(pln==5 || pln==7 || ((1>playa[3,0] || playa[3,0]>=22 || playa[3,0]%3==1) && (1>playa[3,2] || playa[3,2]>=22 || playa[3,2]%3==1))) {
											plh=3;
										}
										break;
									}
								}
							}
						}
					
						// プレイヤー移動
						switch(plh) {
						// One pixel per loop pass, so pls passes move pls pixels unless a blocked
						// Kiuri breaks out early.
						case 0: ply--;       break;
						case 1: ply++;       break;
						case 2: plx--;       break;
						case 3: plx++;       break;
						}
					}


					// 射撃処理
					if(pla==0) {
						// A pending stch point (x ≥ 0) starts a shot aimed at stch relative to
						// (120,120). Writing (-1,-1) afterwards consumes it, so one input fires
						// once.
						if(pln==0) {
						// ボタンが押されていれば発射カウントに入る
							if(Game_GetButton.stch.x>=0) {
								pla=5;
								plat=new Vector2(Game_GetButton.stch.x-40-80,Game_GetButton.stch.y-40-80);
								Game_GetButton.stch=new Vector2(-1,-1);
							}
						} else if(((pln==1 || pln==2 || pln==4 || pln==6) && Random.Range(0,500)==0) ||
							      (pln==7 && Random.Range(0,200)==0)) {
							// ターゲットへの方向を算出する
							pla=5;
							// Types 1, 2, 4 and 6 start a shot with chance 1/500 per frame, and
							// type 7 with 1/200; types 3 and 5 never shoot. For each axis the
							// direct gap is compared with the gap after adding one map size to
							// myx/myy, and the smaller is used.
							if(Mathf.Min(Mathf.Abs(Game_FieldScrl.myy-ply),Mathf.Abs(Game_FieldScrl.myy+((Game_StageInit.fldh)*16)-ply))
							   ==Mathf.Abs(Game_FieldScrl.myy-ply)) {
								if(Mathf.Min(Mathf.Abs(Game_FieldScrl.myx-plx),Mathf.Abs(Game_FieldScrl.myx+((Game_StageInit.fldw)*16)-plx))
								   ==Mathf.Abs(Game_FieldScrl.myx-plx)) {
									plat=new Vector2((Game_FieldScrl.myx-plx),(Game_FieldScrl.myy-ply));
								} else {
									plat=new Vector2((Game_FieldScrl.myx+((Game_StageInit.fldw)*16)-plx),(Game_FieldScrl.myy-ply));
								}
							} else {
								if(Mathf.Min(Mathf.Abs(Game_FieldScrl.myx-plx),Mathf.Abs(Game_FieldScrl.myx+((Game_StageInit.fldw)*16)-plx))
								   ==Mathf.Abs(Game_FieldScrl.myx-plx)) {
									plat=new Vector2((Game_FieldScrl.myx-plx),(Game_FieldScrl.myy+((Game_StageInit.fldh)*16)-ply));
								} else {
									plat=new Vector2((Game_FieldScrl.myx+((Game_StageInit.fldw)*16)-plx),(Game_FieldScrl.myy+((Game_StageInit.fldh)*16)-ply));
								}
							}
						}
					} else {
						// 射撃発射カウント処理
						pla--;

						// 2でショット
						if(pla==2) {
							// キウリのショットは音が出る
							if(pln==0) {
								soundM.sePlay(4, 0.625f);

								// Maps the angle to 32 steps of 11.25°: plat=(0,10) gives 8,
								// (-10,0) gives 16, and (0,-10) gives -8+32=24. The shot spawns on
								// the third frame after pla was set to 5 (4, 3, 2).
								ancs=(Mathf.RoundToInt(Mathf.Atan2(plat.y,plat.x)*16/Mathf.PI)+32)%32;
								plpEB.EnemyBorn(8,plx,ply,ancs);
							} else {
								ancs=(Mathf.RoundToInt(Mathf.Atan2(plat.y,plat.x)*16/Mathf.PI)+32)%32;
								plpEB.EnemyBorn(9,plx,ply,ancs);
							}
						}
					}
				} else {
					// 弾の移動処理
					plr=true;
					// 移動先の下地
					playa[0,0]=Game_StageInit.fld[
					        ((ply+(Mathf.RoundToInt(pls*Game_PlayerBorn.b_an[plh,1]))+(Game_StageInit.fldh)*16)/16)%(Game_StageInit.fldh)  * Game_StageInit.fldw + ((plx+(Mathf.RoundToInt(pls*Game_PlayerBorn.b_an[plh,0]))+(Game_StageInit.fldw)*16)/16)%Game_StageInit.fldw];
					// A shot whose next position is a blocking tile gets pld=1. It still moves,
					// and the countdown below removes it in this same frame.
					if(1<=playa[0,0] && playa[0,0]<22 && playa[0,0]%3!=1) {
						pld=1;
					}
					plx+=Mathf.RoundToInt(pls*Game_PlayerBorn.b_an[plh,0]);
					ply+=Mathf.RoundToInt(pls*Game_PlayerBorn.b_an[plh,1]);
				}
			}
			

			// カウンタ処理、プレイヤー除去
			if(pln==0) {
				// plm is decremented before pld is checked, so the 40 set below first drops on the
				// next frame.
				if(0<plm) {
					plm--;
				}
				if(0<pld) {
					pld--;
					if(pld==0) {
						plm=40;
					}
				}
			} else {
				if(0<plm) {
					plm--;
				}
				if(0<pld) {
					pld--;
					if(pld==0) {
						// 焼きうりの場合は敵数をデクリメント
						if(pln<8) {
							// Only Yakiu lower the enemy count; shots simply disappear.
							Game_FinishJudge.enemyc--;
						}
						// 焼きうり・弾の場合は自ら消滅する
						Destroy(this.gameObject);
						// Returning skips placement and sprite work for the removed object.
						return;
					}
				}
			}
			
			// 座標補正処理
			if(plx < 0) { plx+=Game_StageInit.fldw*16; }
			// A single correction per axis is enough only while an object moves less than one map
			// size per frame.
			if(Game_StageInit.fldw*16 <= plx) { plx-=Game_StageInit.fldw*16; }
			if(ply < 0) { ply+=Game_StageInit.fldh*16; }
			if(Game_StageInit.fldh*16 <= ply) { ply-=Game_StageInit.fldh*16; }
			
			// キウリの場合は、自ら座標を汲み上げるため、変数を更新する
			if(pln==0) {
				// Yakiu read myx/myy to chase and aim at Kiuri.
				Game_FieldScrl.myx=plx;
				Game_FieldScrl.myy=ply;
			}


			// 座標割当処理
			// xが収まるほうを採用
			if(Mathf.Min(Mathf.Abs(plx - Game_StageInit.fldw*16 - Game_FieldScrl.scrx), 
			             Mathf.Abs(plx - Game_FieldScrl.scrx),
			             Mathf.Abs(plx + Game_StageInit.fldw*16 - Game_FieldScrl.scrx))
			   				== Mathf.Abs(plx - Game_StageInit.fldw*16 - Game_FieldScrl.scrx)) {
				// Of plx-W, plx and plx+W (W=fldw*16), the one nearest scrx is drawn, with ties
				// going to the earlier. With W=512, scrx=500 and plx=10, the distances are 1002,
				// 490 and 22, so at=522.
				at = plx - Game_StageInit.fldw*16;
			} else if(Mathf.Min(Mathf.Abs(plx - Game_StageInit.fldw*16 - Game_FieldScrl.scrx), 
			             Mathf.Abs(plx - Game_FieldScrl.scrx),
			             Mathf.Abs(plx + Game_StageInit.fldw*16 - Game_FieldScrl.scrx))
			            == Mathf.Abs(plx - Game_FieldScrl.scrx)) {
				at = plx;
			} else {
				at = plx + Game_StageInit.fldw*16;
			}
			// yが収まるほうを採用
			if(Mathf.Min(Mathf.Abs(ply - Game_StageInit.fldh*16 - Game_FieldScrl.scry), 
			             Mathf.Abs(ply - Game_FieldScrl.scry),
			             Mathf.Abs(ply + Game_StageInit.fldh*16 - Game_FieldScrl.scry))
			   				== Mathf.Abs(ply - Game_StageInit.fldh*16 - Game_FieldScrl.scry)) {
				// ai is reused here to hold the chosen y.
				ai = ply - Game_StageInit.fldh*16;
			} else if(Mathf.Min(Mathf.Abs(ply - Game_StageInit.fldh*16 - Game_FieldScrl.scry), 
			             Mathf.Abs(ply - Game_FieldScrl.scry),
			             Mathf.Abs(ply + Game_StageInit.fldh*16 - Game_FieldScrl.scry))
			   				== Mathf.Abs(ply - Game_FieldScrl.scry)) {
				ai = ply;
			} else {
				ai = ply + Game_StageInit.fldh*16;
			}
			// Pixels become world units at 100 per unit, offset by 40 and 120 pixels from the
			// scroll origin.
			this.transform.position=new Vector3((at-Game_FieldScrl.scrx-40)*0.01f,(ai-Game_FieldScrl.scry-120)*0.01f,0);


			// アニメーションカウント増加
			anic=(anic+1)%12;

			// スプライト設定
			if(pln==0) {
				if(0<pld) {
					// やられ
					switch(pld%4) {
					// pld%4 alternates two sprites and mirroring every frame while the hit counter
					// runs.
					case 0	: plSR.sprite=Kiuri_Chr[19]; plSR.flipX=true;  break;
					case 1	: plSR.sprite=Kiuri_Chr[20]; plSR.flipX=true;  break;
					case 2	: plSR.sprite=Kiuri_Chr[20]; plSR.flipX=false; break;
					case 3	: plSR.sprite=Kiuri_Chr[19]; plSR.flipX=false; break;
					}
				} else if(0<pla) {
					// 射撃
					plSR.sprite=Kiuri_Chr[Mathf.Min(plh,2)*3+(2-pla/2)+10];
					// The sprite above uses a 3-frame block per facing (up 10–12, down 13–15,
					// sideways 16–18). pla 5 and 4 give frame 0, pla 3 and 2 give frame 1, and pla
					// 1 gives frame 2.
					plSR.flipX= plh==2?true:false;
				} else if(plr==true) {
					// 移動
					switch(plh) {
					case 0: case 1:
						// 上下移動時
						plSR.sprite=Kiuri_Chr[plh*2+(anic/3)%2+3];
						// Up uses 3–4 and down uses 5–6, alternating every three frames. The
						// second half of the 12-frame cycle is mirrored.
						plSR.flipX= 2<=anic/3?true:false;
						break;
					// Sideways walking runs 7, 8, 9, 8 over the cycle, mirrored when facing left.
					case 2: case 3:
						// 左右移動時
						if(anic/3==3) {
							plSR.sprite=Kiuri_Chr[8];
						} else {
							plSR.sprite=Kiuri_Chr[(anic/3)+7];
						}
						plSR.flipX= plh==2?true:false;
						break;
					}
				} else {
					// 停止
					switch(plh) {
					case 0	: plSR.sprite=Kiuri_Chr[ 0]; plSR.flipX=false;  break;
					case 1	: plSR.sprite=Kiuri_Chr[ 1]; plSR.flipX=false;  break;
					case 2	: plSR.sprite=Kiuri_Chr[ 2]; plSR.flipX=true;  break;
					case 3	: plSR.sprite=Kiuri_Chr[ 2]; plSR.flipX=false; break;
					}
				}
				
				// 無敵処理
				if(0<plm || Game_FinishJudge.itn==2) {
					// Half alpha marks invulnerability or item 2; in both cases enemy contact does
					// no harm.
					plSR.color=new Color(1.0f,1.0f,1.0f,0.5f);
				} else {
					plSR.color=new Color(1.0f,1.0f,1.0f,1.0f);
				}
				
			} else if(pln==8) {
				switch(plh) {
				default	: plSR.sprite=Ball_Chr[ 0]; break;
				}
				// 火の玉
				if(Game_FinishJudge.itn==3) {
					// Item 3 tints Kiuri's shots orange, and their hits then score 10.
					plSR.color=new Color(1.0f,0.75f,0.25f,1.0f);
				} else {
					plSR.color=new Color(1.0f,1.0f,1.0f,1.0f);
				}
			} else if(pln==9) {
				switch(plh) {
				default	: plSR.sprite=Ball_Chr[ 1]; break;
				}
				plSR.color=new Color(1.0f,1.0f,1.0f,1.0f);
			} else {
				if(0<pld) {
					// やられ
					switch(pld%4) {
					// Each Yakiu type owns a block of 19 sprites starting at (pln-1)*19. Offsets
					// 17 and 18 are the hit frames.
					case 0	: plSR.sprite=Yakiu_Chr[(pln-1)*19+17]; plSR.flipX=true;  break;
					case 1	: plSR.sprite=Yakiu_Chr[(pln-1)*19+18]; plSR.flipX=true;  break;
					case 2	: plSR.sprite=Yakiu_Chr[(pln-1)*19+18]; plSR.flipX=false; break;
					case 3	: plSR.sprite=Yakiu_Chr[(pln-1)*19+17]; plSR.flipX=false; break;
					}
				} else if(0<pla) {
					// 射撃
					plSR.sprite=Yakiu_Chr[(pln-1)*19+Mathf.Min(plh,2)*3+(2-pla/2)+8];
					// Shooting frames are offsets 8–16 of the block, chosen by the same pla
					// formula as Kiuri's.
					plSR.flipX= plh==2?true:false;
				} else if(plr==true) {
					// 移動
					switch(plh) {
					// Walking offsets are 1–4 for vertical and 5, 6, 7, 6 for sideways; offset 0
					// is standing.
					case 0: case 1:
						// 上下移動時
						plSR.sprite=Yakiu_Chr[(pln-1)*19+plh*2+(anic/3)%2+1];
						plSR.flipX= 2<=anic/3?true:false;
						break;
					case 2: case 3:
						// 左右移動時
						if(anic/3==3) {
							plSR.sprite=Yakiu_Chr[(pln-1)*19+6];
						} else {
							plSR.sprite=Yakiu_Chr[(pln-1)*19+(anic/3)+5];
						}
						plSR.flipX= plh==2?true:false;
						break;
					}
				} else {
					// 停止
					plSR.sprite=Yakiu_Chr[(pln-1)*19+0]; plSR.flipX=false;
				}
				
				// 無敵処理
				if(0<plm) {
					plSR.color=new Color(1.0f,1.0f,1.0f,0.5f);
				} else {
					plSR.color=new Color(1.0f,1.0f,1.0f,1.0f);
				}

			}
		}

	}


	// プレイヤー間相互作用
	void OnTriggerStay2D(Collider2D col) {
		// This runs on every physics step while objects overlap. Each branch therefore requires
		// the other object's pld to be 0, so a hit is not counted again while that object is in
		// its hit state.
		if(Game_FinishJudge.gamef==1 && Game_FinishJudge.pausef==false && Game_FinishJudge.playwc==0) {
			// キウリ
			if(pln==0) {
				// Only Kiuri and Kiuri's shots resolve contacts. Yakiu and enemy shots have no
				// branch here.
				if(col.gameObject.tag=="Yakiu") {
					// まだ蹴られ状態でない、焼きうりの蹴られ状態でない
					if(pld==0 && col.gameObject.GetComponent<Game_PlayerCtrl>().GetDie()==0) {
						// とびはね中は、焼きうりを倒せる
						if(Game_FinishJudge.itn==4) {
							// With item 4 Kiuri kicks the Yakiu instead: it enters a 20-frame hit
							// state and Kiuri scores 5, unless the Yakiu's plm is set.
							if(col.gameObject.GetComponent<Game_PlayerCtrl>().GetMtk()==0) {
								// プレイヤーダメージ処理 SE
								soundM.sePlay(6, 0.75f);
								col.gameObject.GetComponent<Game_PlayerCtrl>().SetDie(20);
								Game_FinishJudge.score+=5;
								bgFJ.DrawScore(Game_FinishJudge.score);
							}
						} else if(Game_FinishJudge.itn!=2) {
							// 無敵中は衝突しても、やられない
							if(plm==0) {
								// キウリプレイヤーやられ処理
								soundM.sePlay(5, 0.75f);
								// Kiuri loses a life and enters a 20-frame hit state, followed by
								// 40 frames of plm.
								pld=20;
								plSR.sprite=Kiuri_Chr[19]; plSR.flipX=false;
								Game_FinishJudge.zanki--;
								// やられの場合は残機表示を更新する
								bgFJ.DrawZanki(Game_FinishJudge.zanki);
							}
						}
					}
				} else if(col.gameObject.tag=="YBall") {
					// まだ蹴られ状態でない、弾の蹴られ状態でない
					if(pld==0 && col.gameObject.GetComponent<Game_PlayerCtrl>().GetDie()==0) {
						// にやにや中、とびはね中は、やられない
						if(Game_FinishJudge.itn!=2 && Game_FinishJudge.itn!=4) {
							// 無敵中は衝突しても、やられない
							if(plm==0) {
								// キウリプレイヤーやられ処理
								soundM.sePlay(5, 0.75f);
								pld=20;
								plSR.sprite=Kiuri_Chr[19]; plSR.flipX=false;
								Game_FinishJudge.zanki--;
								// やられの場合は残機表示を更新する
								bgFJ.DrawZanki(Game_FinishJudge.zanki);
							}
						}
						// 弾の消滅処理
						if(col.gameObject.GetComponent<Game_PlayerCtrl>().GetMtk()==0) {
							// The enemy shot is removed on contact whatever the item, unless its
							// plm is set. pld=1 makes it vanish on its next Update.
							col.gameObject.GetComponent<Game_PlayerCtrl>().SetDie(1);
						}
					}
				}
			// キウリの弾
			} else if(pln==8) {
				// まだ蹴られ状態でない、焼きうりの蹴られ状態でない
				if(col.gameObject.tag=="Yakiu") {
					// Hits score 5, or 10 during item 3.
					if(pld==0 && col.gameObject.GetComponent<Game_PlayerCtrl>().GetDie()==0) {
						if(col.gameObject.GetComponent<Game_PlayerCtrl>().GetMtk()==0) {
							// プレイヤーダメージ処理 SE
							soundM.sePlay(6, 0.75f);
							col.gameObject.GetComponent<Game_PlayerCtrl>().SetDie(20);
							// りゅうせいぐん中は10点
							if(Game_FinishJudge.itn!=3) {
								Game_FinishJudge.score+=5;
							} else {
								Game_FinishJudge.score+=10;
							}
							bgFJ.DrawScore(Game_FinishJudge.score);
						}
						// 弾は消滅する
						if(plm==0) {
							// A shot with nonzero plm is not used up and can go on to hit further
							// targets.
							pld=1;
						}
					}
				} else if(col.gameObject.tag=="YBall") {
					if(pld==0 && col.gameObject.GetComponent<Game_PlayerCtrl>().GetDie()==0) {
						// 弾の消滅処理
						if(col.gameObject.GetComponent<Game_PlayerCtrl>().GetMtk()==0) {
							col.gameObject.GetComponent<Game_PlayerCtrl>().SetDie(1);
						}

						// 弾は消滅する
						if(plm==0) {
							pld=1;
						}
					}
				}
			}
		}
		
	}


	// プレイヤー設定＆初期化
	public void PBorn(int num, int x, int y, int an) {
		// 画面座標設定
		int at;
		int ai;
		
		// コンポーネント設定
		plSR=GetComponent<SpriteRenderer>();
		// BGParent_Main carries both Game_FinishJudge and BGParent.
		plpEB=GameObject.Find("PlayerParent").GetComponent<Game_PlayerBorn>();
		bgFJ=GameObject.Find("BGParent_Main").GetComponent<Game_FinishJudge>();
		mainBGP=GameObject.Find("BGParent_Main").GetComponent<BGParent>();
		soundM=GameObject.Find("SoundManager").GetComponent<SoundManager>();
		
		
		// xが収まるほうを採用
		if(Mathf.Min(Mathf.Abs(x - Game_StageInit.fldw*16 - Game_FieldScrl.scrx), 
		             Mathf.Abs(x - Game_FieldScrl.scrx),
		             Mathf.Abs(x + Game_StageInit.fldw*16 - Game_FieldScrl.scrx))
		   				== Mathf.Abs(x - Game_StageInit.fldw*16 - Game_FieldScrl.scrx)) {
			// Same nearest-copy placement as in Update, so the object is positioned correctly
			// before its first Update.
			at = x - Game_StageInit.fldw*16;
		} else if(Mathf.Min(Mathf.Abs(x - Game_StageInit.fldw*16 - Game_FieldScrl.scrx), 
		             Mathf.Abs(x - Game_FieldScrl.scrx),
		             Mathf.Abs(x + Game_StageInit.fldw*16 - Game_FieldScrl.scrx))
		   				== Mathf.Abs(x - Game_FieldScrl.scrx)) {
			at = x;
		} else {
			at = x + Game_StageInit.fldw*16;
		}
		// yが収まるほうを採用
		if(Mathf.Min(Mathf.Abs(y - Game_StageInit.fldh*16 - Game_FieldScrl.scry), 
		             Mathf.Abs(y - Game_FieldScrl.scry),
		             Mathf.Abs(y + Game_StageInit.fldh*16 - Game_FieldScrl.scry))
		   				== Mathf.Abs(y - Game_StageInit.fldh*16 - Game_FieldScrl.scry)) {
			ai = y - Game_StageInit.fldh*16;
		} else if(Mathf.Min(Mathf.Abs(y - Game_StageInit.fldh*16 - Game_FieldScrl.scry), 
		             Mathf.Abs(y - Game_FieldScrl.scry),
		             Mathf.Abs(y + Game_StageInit.fldh*16 - Game_FieldScrl.scry))
		   				== Mathf.Abs(y - Game_FieldScrl.scry)) {
			ai = y;
		} else {
			ai = y + Game_StageInit.fldh*16;
		}
		this.transform.position=new Vector3((at-Game_FieldScrl.scrx-40)*0.01f,(ai-Game_FieldScrl.scry-120)*0.01f,0);

		
		// パラメータ設定
		pln  =num; // 0:Kiuri 1:赤Yakiu 2:橙 3:緑 4:青 5:赤ｖ2 6:とびはね 7:夜勤 8:Kiuriの弾 9:Yakiuの弾
		// The position is stored as given; it is only wrapped later, in Update.
		plx  =x;
		ply  =y;
		pld  =0;
		plm  =0;

		// 種別ごとの設定
		if(num==0) {
			plh  =0;
			// Kiuri moves 4 pixels per frame and starts facing direction 0.
			pls  =4;
			GetComponent<CircleCollider2D>().radius=8f;
			this.tag="Kiuri";
			plSR.sprite=Kiuri_Chr[0];
		} else if(num==8) {
			// Shots take an as their b_an row, such as the ancs computed in Update.
			plh  =an;
			pls  =12;
			GetComponent<CircleCollider2D>().radius=12f;
			this.tag="KBall";
			plSR.sprite=Ball_Chr[0];
		} else if(num==9) {
			plh  =an;
			pls  =4;
			GetComponent<CircleCollider2D>().radius=4f;
			this.tag="YBall";
			plSR.sprite=Ball_Chr[1];
		} else {
			// A Yakiu's starting heading is random (0–3); an is not used for types 1–7.
			plh  =Random.Range(0,4);
			// 焼きうりの場合は周回数に応じて速度変化
			switch(Game_FinishJudge.loop) {
			// Base speed rises by 2 per loop and is capped at 16 from loop 7. For example, loop 2
			// and type 4 give 6+2=8 pixels per frame, while type 5 in loop 0 gets 1.
			case 0	: pls  =2; break; 
			case 1	: pls  =4; break; 
			case 2	: pls  =6; break; 
			case 3	: pls  =8; break; 
			case 4	: pls  =10; break; 
			case 5	: pls  =12; break; 
			case 6	: pls  =14; break; 
			default	: pls  =16; break; }
			// 種別による速度補正
			switch(num) {
			case 1	: break;
			case 2	: pls  =pls+1; break; 
			case 3	: pls  =pls+1; break; 
			case 4	: pls  =pls+2; break; 
			case 5	: pls  =pls-1; break; 
			case 6	: pls  =pls+1; break; 
			case 7	: pls  =pls+2; break; }
			this.tag="Yakiu";
			plSR.sprite=Yakiu_Chr[(num-1)*19];
			// Types 6 and 7 get a collider radius of 1; the other Yakiu get 8.
			if(num==6 || num==7) {
				// 当たり判定最小
				GetComponent<CircleCollider2D>().radius=1f;
			} else {
				// 当たり判定
				GetComponent<CircleCollider2D>().radius=8f;
			}
		}
		anic = 0;
	}


	// パラメータ取得
	public int GetNum(){ return pln; }
	/// <summary>
	/// Returns map pixel coordinates, not the world position.
	/// </summary>
	public Vector3 GetPos(){ return new Vector3(plx,ply,0); }
	public int GetSpd(){ return pls; }
	/// <summary>
	/// Other objects read pld and plm to decide whether a contact counts.
	/// </summary>
	public int GetDie(){ return pld; }
	public int GetMtk(){ return plm; }


	// パラメータ設定
	public void SetNum(int num){ pln=num;	}
	/// <summary>
	/// Fractions are truncated toward zero, and no wrapping is applied here.
	/// </summary>
	public void SetPos(Vector3 pos){ plx=(int)pos.x; ply=(int)pos.y; }
	public void SetSpd(int speed){ pls=speed; }
	/// <summary>
	/// Any positive value freezes the object and shows its hit frames while the counter runs down.
	/// For anything but Kiuri, reaching zero destroys it.
	/// </summary>
	public void SetDie(int die){ pld=die;	}
	public void SetMtk(int muteki){ plm=muteki; }

}
