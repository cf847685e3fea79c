/*
 * Keeps screen, UI-canvas and orthographic-view sizes, conversion factors and per-seat anchor
 * points as static state, filled in by Init from the main canvas RectTransform and the main
 * camera. Init builds either a landscape layout with four seats or a portrait layout with two.
 * InitPortraitLater then adds portrait fire points and clamp bounds that depend on the local
 * Game.seatId, so it must run after that id is set. Getters take 1-based seat ids, and the
 * conversions and seat-rotation helpers read these statics, so before Init they return zero
 * vectors or zero-scaled results.
 */
using UnityEngine;

namespace Fish
{
    public class Position
    {
        //座位位置
        static Vector2[] seatPosUI = new Vector2[4];
        /// <summary>
        /// Each per-seat array is indexed by seatId - 1; portrait layout writes only indices 0 and
        /// 1.
        /// </summary>
        static Vector2[] seatPosView = new Vector2[4];
        //交互按钮位置
        static Vector2[] batteryPosUI = new Vector2[4];
        //开火
        static Vector2[] firePosUI = new Vector2[4];
        /// <summary>
        /// The portrait fire arrays, corners and limits are written only by InitPortraitLater.
        /// </summary>
        static Vector2[] firePosPortraitUI = new Vector2[4];
        static Vector2[] firePosView = new Vector2[4];
        static Vector2[] firePosPortraitView = new Vector2[4];
        //炮台
        static Vector2[] cannonPosUI = new Vector2[4];
        //摇杆区
        static Vector2[] swingPosUI = new Vector2[4];
        //本人信息位置
        static Vector2[] propertyPosUI = new Vector2[4];
        //等待面板位置
        static Vector2[] waittingPanelPosUI = new Vector2[4];
        //邊界位置
        static Vector2[] viewCornerPos = new Vector2[4];
        static Vector2[] viewCornerPosPortrait = new Vector2[4];
        //屏幕尺寸
        public static float uiWidth;
        public static float uiHeight;
        public static float viewWidth;
        public static float viewHeight;
        public static float screenWidth;
        public static float screenHeight;
        /// <summary>
        /// Set only by InitPortrait: the canvas height minus the 134-unit bottom strip and the
        /// 64-unit top strip.
        /// </summary>
        public static float uiHightPortraitShow;
        public static float halfUIWidth;
        public static float halfUIHeight;
        public static float halfViewWidth;
        public static float halfViewHeight;
        public static float halfScreenWidth;
        public static float halfScreenHeight;
        /// <summary>
        /// Used by Value2PercentUI to turn UI positions into fractions of the canvas size with a
        /// multiply.
        /// </summary>
        public static float uiWidthReciprocal;
        public static float uiHeightReciprocal;
        //单位转换参数
        static float screen2UI;
        /// <summary>
        /// Each factor is a ratio of widths only and is applied to both axes, so x and y share one
        /// scale.
        /// </summary>
        static float screen2View;
        static float view2UI;
        static float ui2Screen;
        static float ui2View;
        /// <summary>
        /// Separate x and y scales between view units and a fixed 1136 by 640 design space, swapped
        /// to 640 by 1136 in portrait.
        /// </summary>
        static float design2ViewWidth;
        static float design2ViewHeight;
        static float view2DesignWidth;
        static float view2DesignHeight;
        //view坐标属性
        static Vector2 minViewPos;
        static Vector2 maxViewPos;
        static Vector2 minViewPosPortrait;
        static Vector2 maxViewPosPortrait;
        /// <summary>
        /// Landscape places this a quarter of the canvas height below centre; portrait uses a fixed
        /// -160.
        /// </summary>
        static Vector2 bossScorePanelPosUI;

        //--------------------------------------- 转换计算 -----------------------------------------------------
        public static void Init()
        {
            // Only the chosen layout is recomputed; fields that only the other layout writes keep
            // their earlier values.
            if(View.IsPortrait)
            {
                InitPortrait();
            }
            else
            {
                InitLandSpace();
            }
        }

        //横版
        public static void InitLandSpace()
        {
            //Canvas
            GameObject rootCanvasObject = GameObject.Find("/main_canvas");
            // Each missing prerequisite returns at once and leaves every static unchanged, which
            // means zero on the first run.
            if (rootCanvasObject == null)
            {
                return;
            }

            Canvas canvas = rootCanvasObject.GetComponent<Canvas>();
            if (canvas == null)
            {
                return;
            }

            //Canvas Rect
            RectTransform rect = canvas.GetComponent<RectTransform>();
            if (rect == null)
            {
                return;
            }

            if (Camera.main == null)
            {
                return;

            }

            //UI尺寸属性
            uiWidth = rect.rect.width;
            uiHeight = rect.rect.height;

            //比例尺尺寸属性
            viewHeight = Camera.main.orthographicSize * 2;
            // The view width follows the screen aspect. For example, orthographicSize 3.2 gives
            // viewHeight 6.4, and a 1136x640 screen gives viewWidth 6.4 / 640 * 1136 = 11.36.
            viewWidth = viewHeight / Screen.height * Screen.width;

            //屏幕尺寸属性
            screenWidth = Screen.width;
            screenHeight = Screen.height;

            //初始属性
            halfViewWidth = viewWidth * 0.5f;
            halfViewHeight = viewHeight * 0.5f;
            halfUIWidth = uiWidth * 0.5f;
            halfUIHeight = uiHeight * 0.5f;
            halfScreenWidth = screenWidth * 0.5f;
            halfScreenHeight = screenHeight * 0.5f;

            //座位位置index0-3分别对应4个位置
            seatPosUI[0] = new Vector2(uiWidth * -0.2f, -halfUIHeight);
            // Seats 1 and 2 sit on the bottom edge at 20% of the width left and right of centre,
            // and seats 4 and 3 mirror them on the top edge, so seat 3 is diagonally opposite seat
            // 1. For example, uiWidth 1136 and uiHeight 640 put seat 1 at (-227.2, -320).
            seatPosUI[1] = new Vector2(uiWidth * 0.2f, -halfUIHeight);
            seatPosUI[2] = new Vector2(uiWidth * 0.2f, halfUIHeight);
            seatPosUI[3] = new Vector2(uiWidth * -0.2f, halfUIHeight);

            // The same layout in view units. It uses the view's own size, so it is not derived
            // from seatPosUI.
            seatPosView[0] = new Vector2(viewWidth * -0.2f, -halfViewHeight);
            seatPosView[1] = new Vector2(viewWidth * 0.2f, -halfViewHeight);
            seatPosView[2] = new Vector2(viewWidth * 0.2f, halfViewHeight);
            seatPosView[3] = new Vector2(viewWidth * -0.2f, halfViewHeight);

            //交互按钮位置
            batteryPosUI[0] = seatPosUI[0] + new Vector2(0f, 26f);
            // Bottom seats add the offset and top seats subtract it, so each element sits inward
            // from its own edge. The fire, cannon and swing points below follow the same rule.
            batteryPosUI[1] = seatPosUI[1] + new Vector2(0f, 26f);
            batteryPosUI[2] = seatPosUI[2] - new Vector2(0f, 26f);
            batteryPosUI[3] = seatPosUI[3] - new Vector2(0f, 26f);

            //开火按钮位置
            firePosUI[0] = seatPosUI[0] + new Vector2(0f, 40f);
            firePosUI[1] = seatPosUI[1] + new Vector2(0f, 40f);
            firePosUI[2] = seatPosUI[2] - new Vector2(0f, 40f);
            firePosUI[3] = seatPosUI[3] - new Vector2(0f, 40f);

            //开火按钮位置
            firePosView[0] = seatPosView[0] + new Vector2(0f, 0.4f);
            firePosView[1] = seatPosView[1] + new Vector2(0f, 0.4f);
            firePosView[2] = seatPosView[2] - new Vector2(0f, 0.4f);
            firePosView[3] = seatPosView[3] - new Vector2(0f, 0.4f);

            //炮台位置
            cannonPosUI[0] = seatPosUI[0] + new Vector2(0f, 100f);
            cannonPosUI[1] = seatPosUI[1] + new Vector2(0f, 100f);
            cannonPosUI[2] = seatPosUI[2] - new Vector2(0f, 100f);
            cannonPosUI[3] = seatPosUI[3] - new Vector2(0f, 100f);

            //摇杆区
            swingPosUI[0] = seatPosUI[0] + new Vector2(0f, 200f);
            swingPosUI[1] = seatPosUI[1] + new Vector2(0f, 200f);
            swingPosUI[2] = seatPosUI[2] - new Vector2(0f, 200f);
            swingPosUI[3] = seatPosUI[3] - new Vector2(0f, 200f);

            //本人信息位置
            propertyPosUI[0] = new Vector2(-halfUIWidth + 91f, -halfUIHeight + 45f);
            // Property panels go in the four canvas corners, 91 units in from the side and 45 from
            // the edge, and do not follow the seat's x.
            propertyPosUI[1] = new Vector2(halfUIWidth - 91f, -halfUIHeight + 45f);
            propertyPosUI[2] = new Vector2(halfUIWidth - 91f, halfUIHeight - 45f);
            propertyPosUI[3] = new Vector2(-halfUIWidth + 91f, halfUIHeight - 45f);

            //等待面板位置
            waittingPanelPosUI[0] = new Vector2(uiWidth * -0.2f, -halfUIHeight + 40f);
            waittingPanelPosUI[1] = new Vector2(uiWidth * 0.2f, -halfUIHeight + 40f);
            waittingPanelPosUI[2] = new Vector2(uiWidth * 0.2f, halfUIHeight - 40f);
            waittingPanelPosUI[3] = new Vector2(uiWidth * -0.2f, halfUIHeight - 40f);

            //倒数
            uiWidthReciprocal = 1 / uiWidth;
            uiHeightReciprocal = 1 / uiHeight;

            //单位转换
            screen2UI = uiWidth / Screen.width;
            // Example: a screen 2272 pixels wide with a 1136-wide canvas gives screen2UI 0.5 and
            // ui2Screen 2.
            screen2View = viewWidth / Screen.width;
            view2UI = uiWidth / viewWidth;
            ui2Screen = Screen.width / uiWidth;
            ui2View = viewWidth / uiWidth;
            design2ViewWidth = viewWidth / 1136.0f;
            design2ViewHeight = viewHeight / 640.0f;
            view2DesignWidth = 1136f / viewWidth;
            view2DesignHeight = 640f / viewHeight;

            //坐标限定范围
            maxViewPos = new Vector2(viewWidth * 0.5f - 0.001f, viewHeight * 0.5f - 0.001f);
            // The limits are inset by 0.001 from the half extents, so a clamped point still passes
            // the strict inequalities in CheckInScreenView.
            minViewPos = -maxViewPos;

            //边界位置
            viewCornerPos[0] = new Vector2(-halfViewWidth, -halfViewHeight);
            // Corners run counter-clockwise from bottom-left. GetCollisionEdgePosView pairs 0-1 as
            // the bottom edge, 2-3 as top, 0-3 as left and 1-2 as right.
            viewCornerPos[1] = new Vector2(halfViewWidth, -halfViewHeight);
            viewCornerPos[2] = new Vector2(halfViewWidth, halfViewHeight);
            viewCornerPos[3] = new Vector2(-halfViewWidth, halfViewHeight);

            //上庄排行榜位置(修改排行榜的位置)
            bossScorePanelPosUI = new Vector2(0, uiHeight * -0.25f);
        }
        //竖版
        public static void InitPortrait()
        {
            // Repeats the orientation test, so a direct call in landscape changes nothing.
            if (View.IsPortrait == false)
                return;
            //Canvas
            GameObject rootCanvasObject = GameObject.Find("/main_canvas");
            if (rootCanvasObject == null)
            {
                return;
            }

            Canvas canvas = rootCanvasObject.GetComponent<Canvas>();
            if (canvas == null)
            {
                return;
            }

            //Canvas Rect
            RectTransform rect = canvas.GetComponent<RectTransform>();
            if (rect == null)
            {
                return;
            }

            if (Camera.main == null)
            {
                return;
            }

            //UI尺寸属性
            uiWidth = rect.rect.width;
            uiHeight = rect.rect.height;

            //比例尺尺寸属性
            viewHeight = Camera.main.orthographicSize * 2;
            viewWidth = viewHeight / Screen.height * Screen.width;

            //初始属性
            halfViewWidth = viewWidth * 0.5f;
            halfViewHeight = viewHeight * 0.5f;
            halfUIWidth = uiWidth * 0.5f;
            halfUIHeight = uiHeight * 0.5f;

            //座位位置index0-3分别对应4个位置
            seatPosUI[0] = new Vector2(0f, -halfUIHeight + 134f);//左下角的头像,炮台，交互按钮，子弹的左升为系数
            // Portrait has two seats centred horizontally: seat 1 is 134 UI units above the bottom
            // edge and seat 2 is 64 below the top. The view values 1.34 and 0.64 are the same
            // numbers divided by 100.
            seatPosUI[1] = new Vector2(0f, halfUIHeight -  64f);
            seatPosView[0] = new Vector2(0f, -halfViewHeight + 1.34f);
            seatPosView[1] = new Vector2(0f, halfViewHeight - 0.64f);

            //交互按钮位置
            batteryPosUI[0] = seatPosUI[0] + new Vector2(0f, 26f);
            batteryPosUI[1] = seatPosUI[1] - new Vector2(0f, 26f);

            //开火按钮位置
            firePosUI[0] = seatPosUI[0] + new Vector2(0f, 40f);
            firePosUI[1] = seatPosUI[1] - new Vector2(0f, 40f);
            firePosView[0] = seatPosView[0] + new Vector2(0f, 0.4f);
            firePosView[1] = seatPosView[1] - new Vector2(0f, 0.4f);

            //炮台位置
            cannonPosUI[0] = seatPosUI[0] + new Vector2(0f, 100f);
            cannonPosUI[1] = seatPosUI[1] - new Vector2(0f, 100f);

            //摇杆区
            swingPosUI[0] = seatPosUI[0] + new Vector2(0f, 200f);
            swingPosUI[1] = seatPosUI[1] + new Vector2(0f, 200f);

            //等待面板位置
            waittingPanelPosUI[0] = new Vector2(0f, seatPosUI[0].y + 40f);
            // Waiting panels keep the seat's y shifted 40 units inward, at x 0.
            waittingPanelPosUI[1] = new Vector2(0f, seatPosUI[1].y - 40f);

            //屏幕尺寸属性
            screenWidth = Screen.width;
            screenHeight = Screen.height;
            // Unlike the landscape path, screen sizes are set after the seat points, but nothing
            // above reads them.
            halfScreenWidth = Screen.width * 0.5f;
            halfScreenHeight = Screen.height * 0.5f;

            //倒数
            uiWidthReciprocal = 1 / uiWidth;
            uiHeightReciprocal = 1 / uiHeight;

            //单位转换
            screen2UI = uiWidth / Screen.width;
            screen2View = viewWidth / Screen.width;
            view2UI = uiWidth / viewWidth;
            ui2Screen = Screen.width / uiWidth;
            ui2View = viewWidth / uiWidth;
            // The design space is turned to 640 wide by 1136 high to match the portrait canvas.
            design2ViewWidth = viewWidth / 640.0f;
            design2ViewHeight = viewHeight / 1136.0f;
            view2DesignWidth = 640f / viewWidth;
            view2DesignHeight = 1136f / viewHeight;

            //坐标限定范围
            maxViewPos = new Vector2(viewWidth * 0.5f - 0.001f, viewHeight * 0.5f - 0.001f);
            minViewPos = -maxViewPos;
            
            //边界位置
            viewCornerPos[0] = new Vector2(-halfViewWidth, -halfViewHeight);
            viewCornerPos[1] = new Vector2(halfViewWidth, -halfViewHeight);
            viewCornerPos[2] = new Vector2(halfViewWidth, halfViewHeight);
            viewCornerPos[3] = new Vector2(-halfViewWidth, halfViewHeight);

            //上庄排行榜位置
            bossScorePanelPosUI = new Vector2(0, -160f);

            //竖版时鱼显示区域的高度
            uiHightPortraitShow = uiHeight - 134f - 64f;//需要配合鱼的延后显示进行计算，从kill时间开始需要时间进行处理
        }

        /// <summary>
        /// Builds portrait fire points, clamp limits and corners for the band between the two seat
        /// strips. When the local seat is not 1, the 1.34 and 0.64 margins trade ends. It reads
        /// halfUIHeight, halfViewHeight and viewWidth, so InitPortrait must have run first.
        /// </summary>
        public static void InitPortraitLater()
        {
            if (Game.seatId == 1)
            {
                firePosPortraitUI[0] = new Vector2(0f, -halfUIHeight + 134f) + (new Vector2(0f, 40f));
                firePosPortraitUI[1] = new Vector2(0f, halfUIHeight - 64f) - (new Vector2(0f, 40f));
                firePosPortraitView[0] = new Vector2(0f, -halfViewHeight + 1.34f) + (new Vector2(0f, 0.4f));
                firePosPortraitView[1] = new Vector2(0f, halfViewHeight - 0.64f) - (new Vector2(0f, 0.4f));

                //坐标限定范围
                maxViewPosPortrait = new Vector2(viewWidth * 0.5f - 0.001f, viewHeight * 0.5f - 0.001f - 0.64f);
                // Example: viewHeight 11.36 gives a y range from -5.68 + 0.001 + 1.34 = -4.339 up
                // to 5.68 - 0.001 - 0.64 = 5.039.
                minViewPosPortrait = new Vector2(-viewWidth * 0.5f + 0.001f, -viewHeight * 0.5f + 0.001f + 1.34f);

                //边界位置
                viewCornerPosPortrait[0] = new Vector2(-halfViewWidth, -halfViewHeight + 1.34f);
                // Corners are inset by the same margins as the limits, so the edge search in
                // GetCollisionEdgePosViewPortrait stops at the band, not at the screen edge.
                viewCornerPosPortrait[1] = new Vector2(halfViewWidth, -halfViewHeight + 1.34f);
                viewCornerPosPortrait[2] = new Vector2(halfViewWidth, halfViewHeight - 0.64f);
                viewCornerPosPortrait[3] = new Vector2(-halfViewWidth, halfViewHeight - 0.64f);
            }
            else
            {
                firePosPortraitUI[0] = new Vector2(0f, -halfUIHeight + 64f) + (new Vector2(0f, 40f));
                firePosPortraitUI[1] = new Vector2(0f, halfUIHeight - 134f) - (new Vector2(0f, 40f));
                firePosPortraitView[0] = new Vector2(0f, -halfViewHeight + 0.64f) + (new Vector2(0f, 0.4f));
                firePosPortraitView[1] = new Vector2(0f, halfViewHeight - 1.34f) - (new Vector2(0f, 0.4f));

                //坐标限定范围
                maxViewPosPortrait = new Vector2(viewWidth * 0.5f - 0.001f, viewHeight * 0.5f - 0.001f - 1.34f);
                minViewPosPortrait = new Vector2(-viewWidth * 0.5f + 0.001f, -viewHeight * 0.5f + 0.001f + 0.64f);

                //边界位置
                viewCornerPosPortrait[0] = new Vector2(-halfViewWidth, -halfViewHeight + 0.64f);
                viewCornerPosPortrait[1] = new Vector2(halfViewWidth, -halfViewHeight + 0.64f);
                viewCornerPosPortrait[2] = new Vector2(halfViewWidth, halfViewHeight - 1.34f);
                viewCornerPosPortrait[3] = new Vector2(-halfViewWidth, halfViewHeight - 1.34f);
            }
        }

        //--------------------------------------- get set -----------------------------------------------------

        public static Vector2 GetSeatPositionUI(int seatId)
        {
            // A seat of zero or less falls back to seat 1; a seat above 4 throws
            // IndexOutOfRangeException.
            if (seatId <= 0)
            {
                return seatPosUI[0];
            }
            else
            {
                return seatPosUI[seatId - 1];
            }
        }

        /// <summary>
        /// In portrait, lowers the seat by GetPortraitShiftYUI (35 units), with the same fallback
        /// for seats of zero or less; in landscape it returns GetSeatPositionUI unchanged.
        /// </summary>
        public static Vector2 GetSeatPositionUIPortraitShift(int seatId)
        {
            if(View.IsPortrait)
            {
                if(seatId <= 0)
                {
                    return seatPosUI[0] - new Vector2(0, Position.GetPortraitShiftYUI());
                }
                return seatPosUI[seatId - 1] - new Vector2(0, Position.GetPortraitShiftYUI());
            }

            return GetSeatPositionUI(seatId);
        }

        public static Vector2 GetSeatPositionView(int seatId)
        {
            if (seatId <= 0)
            {
                return seatPosView[0];
            }
            else
            {
                return seatPosView[seatId - 1];
            }
        }
        /// <summary>
        /// The view-unit counterpart, shifted down by 0.35.
        /// </summary>
        public static Vector2 GetSeatPositionViewPortraitShift(int seatId)
        {
            if (View.IsPortrait)
            {
                if (seatId <= 0)
                {
                    return seatPosView[0] - new Vector2(0, Position.GetPortraitShiftYView());
                }
                return seatPosView[seatId - 1] - new Vector2(0, Position.GetPortraitShiftYView());
            }

            return GetSeatPositionView(seatId);
        }
        /// <summary>
        /// These getters index directly with seatId - 1, so a seat of zero or less throws, unlike
        /// the seat getters above.
        /// </summary>
        public static Vector2 GetBatteryPositionUI(int seatId)
        {
            return batteryPosUI[seatId - 1];
        }

        public static Vector2 GetFirePositionUI(int seatId)
        {
            return firePosUI[seatId - 1];
        }

        public static Vector2 GetFirePositionView(int seatId)
        {
            return firePosView[seatId - 1];
        }
        /// <summary>
        /// These hold zero vectors until InitPortraitLater has run.
        /// </summary>
        public static Vector2 GetFirePositionPortraitView(int seatId)
        {
            return firePosPortraitView[seatId - 1];
        }
        public static Vector2 GetFirePositionPortraitUI(int seatId)
        {
            return firePosPortraitUI[seatId - 1];
        }

        public static Vector2 GetCannonPositionUI(int seatId)
        {
            return cannonPosUI[seatId - 1];
        }

        public static Vector2 GetSwingPositionUI(int seatId)
        {
            return swingPosUI[seatId - 1];
        }

        /// <summary>
        /// propertyPosUI is written only by InitLandSpace.
        /// </summary>
        public static Vector2 GetPropertyPositionUI(int seatId)
        {
            return propertyPosUI[seatId - 1];
        }

        public static Vector2 GetWaittiongPanelPositionUI(int seatId)
        {
            return waittingPanelPosUI[seatId - 1];
        }
        public static Vector2 GetBossScorePanelPositionUI()
        {
            return bossScorePanelPosUI;
        }

        //UI物件尺寸转换成概念尺寸
        public static Vector2 Screen2UI(Vector2 ptScreen)
        {
            // Moves the origin to the screen centre, then scales. For example, with screen2UI 0.5
            // on a 2272x1280 screen, pixel (2272, 0) maps to (568, -320).
            float x = (ptScreen.x - halfScreenWidth) * screen2UI;
            float y = (ptScreen.y - halfScreenHeight) * screen2UI;
            return new Vector2(x, y);
        }

        //UI物件尺寸转换成视角尺寸
        public static Vector2 Screen2View(Vector2 ptScreen)
        {
            float x = (ptScreen.x - halfScreenWidth) * screen2View;
            float y = (ptScreen.y - halfScreenHeight) * screen2View;
            return new Vector2(x, y);
        }

        //概念尺寸转换成UI物件尺寸
        public static Vector2 View2UI(Vector2 ptView)
        {
            // Both spaces have their origin at the centre, so only a scale is applied.
            float x = ptView.x * view2UI;
            float y = ptView.y * view2UI;
            return new Vector2(x, y);
        }

        //概念尺寸转换成UI物件尺寸
        public static Vector2 View2Screen(Vector2 ptView)
        {
            // Goes from view to UI, then to screen as UI2Screen does, adding half the canvas size
            // to move the origin to the bottom-left.
            float x = ((ptView.x * view2UI) + halfUIWidth) * ui2Screen;
            float y = ((ptView.y * view2UI) + halfUIHeight) * ui2Screen;
            return new Vector2(x, y);
        }

        //UI物件尺寸转换成ScreenPoint，左下角为(0,0)
        public static Vector2 UI2Screen(Vector2 ptUI)
        {
            // Example: UI (0, 0) becomes (halfUIWidth * ui2Screen, halfUIHeight * ui2Screen), the
            // screen centre.
            float x = (ptUI.x + halfUIWidth) * ui2Screen;
            float y = (ptUI.y + halfUIHeight) * ui2Screen;
            return new Vector2(x, y);
        }

        //UI物件尺寸转换成概念尺寸
        public static Vector2 UI2View(Vector2 ptUI)
        {
            float x = ptUI.x * ui2View;
            float y = ptUI.y * ui2View;
            return new Vector2(x, y);
        }

        //图片尺寸转换成概念尺寸
        public static Vector2 Design2View(Vector2 pt)
        {
            // Scales x and y separately. Example: viewWidth 11.36 in landscape gives 0.01 view
            // units per design unit along x.
            float x = pt.x * design2ViewWidth;
            float y = pt.y * design2ViewHeight;
            return new Vector2(x, y);
        }

        //概念尺寸转换成图片尺寸
        public static Vector2 View2Design(Vector2 pt)
        {
            float x = pt.x * view2DesignWidth;
            float y = pt.y * view2DesignHeight;
            return new Vector2(x, y);
        }

        //获取相对座位，左下为1X，往上递增。
        public static int GetRelativeSeat(int seatId)
        {
            //竖版对撞机
            if(View.IsPortrait)
            {
                // In portrait, local seat 1 sees seats unchanged; otherwise seats 1 and 2 swap,
                // since 3 - 1 = 2 and 3 - 2 = 1.
                if(Game.seatId == 1)//机台上方
                {
                    return seatId;
                }
                return 3 - seatId;
            }

            //设置过滑杆
            if (Game.seatId <= 2)
            {
                return seatId;
            }

            //顺时针旋转两个位置
            if (seatId == 2)
            {
                // Needed because (2 + 2) % 4 is 0.
                return 4;
            }
            // The two-step rotation maps 1 to 3, 3 to 1 (5 % 4) and 4 to 2 (6 % 4). Applying it
            // twice gives back the input, which is why GetSeatIdByRelativeSeat uses the same
            // steps.
            return (seatId + 2) % 4;
        }

        //获取实际座位 左下为1X 往上递增
        public static int GetSeatIdByRelativeSeat(int relativeSeat)
        {
            //竖版对撞机
            if (View.IsPortrait)
            {
                if (Game.seatId == 1)//机台上方
                {
                    return relativeSeat;
                }
                // As in GetRelativeSeat, the portrait seat swap is its own inverse.
                return 3 - relativeSeat;
            }
            //设置过滑杆
            if (Game.seatId <= 2)
            {
                return relativeSeat;
            }

            //逆时针旋转两个位置
            if (relativeSeat == 2)
            {
                return 4;
            }
            return (relativeSeat + 2) % 4;
        }

        //座位位置转换 (按照比例尺的中心点转换)
        //左下为1X 右上为-1X
        public static Vector2 ConvertPtUI(Vector2 ptUI)
        {
            //竖版对撞机
            if (View.IsPortrait)
            {
                // Negating a centre-origin point turns it 180 degrees about the centre. This
                // happens in portrait when the local seat is not 1, and in landscape when it is 3
                // or 4: the same cases in which GetRelativeSeat remaps seats.
                if(Game.seatId == 1)//机台上方
                {
                    return ptUI;
                }
                else
                {
                    return -ptUI;
                }
            }

            //设置过滑杆
            if (Game.seatId <= 2)
            {
                return ptUI;
            }
            return -ptUI;
        }

        //类似UVView的转换，设置了滑杆的后需要调转
        public static Vector2 ConvertPtView(Vector2 ptView)
        {
            //竖版对撞机
            if (View.IsPortrait)
            {
                // Same flip rule as ConvertPtUI, applied to view units.
                if(Game.seatId == 1)//机台上方
                {
                    return ptView;
                }
                else
                {
                    return -ptView;
                }
            }

            //设置过滑杆
            if (Game.seatId <= 2)
            {
                return ptView;
            }
            return -ptView;
        }

        //座位位置转换 (按照屏幕的中心点转换)
        //左下为0.5N 右上为-0.5N
        public static Vector2 Value2PercentUI(Vector2 ptUI)
        {
            // Returns the point as fractions of the canvas size after a flip. In portrait the flip
            // tests seatId == 2 instead of seatId != 1. Example: x -568 on an 1136-wide canvas
            // gives -0.5.
            float x = ptUI.x;
            float y = ptUI.y;

            //竖版对撞机
            if (View.IsPortrait)
            {
                if (Game.seatId == 2)
                {
                    x = -x;
                    y = -y;
                }
            }
            else if (Game.seatId > 2)//设置过滑杆
            {
                x = -x;
                y = -y;
            }
            return new Vector2(x * uiWidthReciprocal, y * uiHeightReciprocal);
        }

        //座位位置转换 (按照屏幕的中心点转换)
        //左下为0.5N 右上为-0.5N
        public static Vector2 Value2PercentUIPortraitBullet(Vector2 ptUI)
        {
            float x = ptUI.x;
            float y = ptUI.y;

            //竖版对撞机
            y = (y + 0.5f * uiHeight - 134f) / (uiHeight - 134f - 64f) - 0.5f;
            // This flip depends only on seatId; it does not check View.IsPortrait.
            if (Game.seatId == 2)
            {
                x = -x;
                y = -y;
            }
            return new Vector2(x * uiWidthReciprocal, y);
        }
        //类似UVPercentUI的转换，设置了滑杆的后需要调转
        public static Vector2 Percent2ValueUI(float x, float y)
        {
            // Reverses Value2PercentUI: it scales the fractions by the canvas size and applies the
            // same flip. For example, (0.25, 0) on an 1136-wide canvas gives (284, 0), negated
            // when the local seat is flipped.
            x = x * Position.uiWidth;
            y = y * Position.uiHeight;

            //竖版对撞机
            if (View.IsPortrait)
            {
                if (Game.seatId == 2)
                {
                    x = -x;
                    y = -y;
                }
            }
            else if (Game.seatId > 2)//设置过滑杆
            {
                x = -x;
                y = -y;
            }
            return new Vector2(x, y);
        }
        //检查在view坐标系中，head和tail是否至少有一个在屏幕上，用于检查线段是否在屏幕上
        public static bool CheckInScreenView(Vector2 head, Vector2 tail)
        {
            // Only the endpoints are tested, with strict bounds, so a point exactly on an edge
            // counts as outside.
            return (head.x > -halfViewWidth && head.x < halfViewWidth && head.y > -halfViewHeight && head.y < halfViewHeight) ||
                (tail.x > -halfViewWidth && tail.x < halfViewWidth && tail.y > -halfViewHeight && tail.y < halfViewHeight);
        }

        public static bool CheckInScreenView(Vector2 pt)
        {
            return (pt.x > -halfViewWidth && pt.x < halfViewWidth && pt.y > -halfViewHeight && pt.y < halfViewHeight);

        }

        public static bool CheckInScreenViewPerspective(Vector2 pt)
        {
            // Projects through UI.perspectiveCamera and checks the pixel bounds inclusively, using
            // screenWidth and screenHeight cached by Init.
            Vector2 tmpPerspective = UI.perspectiveCamera.WorldToScreenPoint(pt);
            if (tmpPerspective.x >= 0 && tmpPerspective.x <= Position.screenWidth && tmpPerspective.y >= 0 && tmpPerspective.y <= Position.screenHeight)
                return true;
            return false;
            
        }
        /// <summary>
        /// Finds where a ray from pt along dir meets the view rectangle. It tests the edges in the
        /// order bottom, top, left, right, keeps the first hit because || short-circuits, and
        /// clamps the result to the inset limits.
        /// </summary>
        public static Vector2 GetCollisionEdgePosView(Vector2 pt, Vector2 dir)
        {
            //检查点origin
            Vector2 originPt = pt;
            // Only the start point is clamped; the far end below is built from the unclamped pt.
            Utils.Clamp(ref originPt, minViewPos, maxViewPos);

            // Multiplying dir by 4,000,000 turns the ray into a segment long enough to cross any
            // edge for a dir of ordinary length.
            Vector2 tmpPt = pt + dir * 4000000f;

            Vector2 intersectPt = Vector2.zero;
            //有交点, 取得之后也必须在限定范围内
            if (Utils.GetIntersectPoint(originPt, tmpPt, viewCornerPos[0], viewCornerPos[1], ref intersectPt)
                || Utils.GetIntersectPoint(originPt, tmpPt, viewCornerPos[2], viewCornerPos[3], ref intersectPt)
                || Utils.GetIntersectPoint(originPt, tmpPt, viewCornerPos[0], viewCornerPos[3], ref intersectPt)
                || Utils.GetIntersectPoint(originPt, tmpPt, viewCornerPos[1], viewCornerPos[2], ref intersectPt))
            {
                Utils.Clamp(ref intersectPt, minViewPos, maxViewPos);
                return intersectPt;
            }
            else
            {
                Utils.Clamp(ref intersectPt, minViewPos, maxViewPos);
                return intersectPt;
            }
        }
        /// <summary>
        /// Same search against the portrait band corners and limits, so it needs InitPortraitLater
        /// to have run.
        /// </summary>
        public static Vector2 GetCollisionEdgePosViewPortrait(Vector2 pt, Vector2 dir)
        {
            //检查点origin
            Vector2 originPt = pt;
            Utils.Clamp(ref originPt, minViewPosPortrait, maxViewPosPortrait);

            Vector2 tmpPt = pt + dir * 4000000f;

            Vector2 intersectPt = Vector2.zero;
            //有交点, 取得之后也必须在限定范围内
            if (Utils.GetIntersectPoint(originPt, tmpPt, viewCornerPosPortrait[0], viewCornerPosPortrait[1], ref intersectPt)
                || Utils.GetIntersectPoint(originPt, tmpPt, viewCornerPosPortrait[2], viewCornerPosPortrait[3], ref intersectPt)
                || Utils.GetIntersectPoint(originPt, tmpPt, viewCornerPosPortrait[0], viewCornerPosPortrait[3], ref intersectPt)
                || Utils.GetIntersectPoint(originPt, tmpPt, viewCornerPosPortrait[1], viewCornerPosPortrait[2], ref intersectPt))
            {
                Utils.Clamp(ref intersectPt, minViewPosPortrait, maxViewPosPortrait);
                return intersectPt;
            }
            else
            {
                Utils.Clamp(ref intersectPt, minViewPosPortrait, maxViewPosPortrait);
                return intersectPt;
            }
        }

        //竖屏鱼显示整体下移
        public static float GetPortraitShiftYView()
        {
            // Returns 0.35 view units here and 35 UI units in GetPortraitShiftYUI; the seat-shift
            // getters subtract these values to lower portrait positions.
            if (View.IsPortrait)
            {
                return 0.35f;
            }
            return 0f;
        }
        //竖屏鱼显示整体下移
        public static float GetPortraitShiftYUI()
        {
            if (View.IsPortrait)
            {
                return 35f;
            }
            return 0f;
        }
    }
}
