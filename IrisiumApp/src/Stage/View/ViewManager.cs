/*
 * Owns the stage's scenery layers, the full-screen white fade and the falling player sprite. The
 * constructor builds them all, and Unload releases each one. Update advances every layer once per
 * frame, after first advancing the shared StageEnvironment so layers read this frame's light
 * values. Drawing is split into a back pass and a fore pass whose call order sets which layers
 * cover which. The other public methods are scene cues that put several layers into matching
 * states and may ease or snap the lights or reassign Environment.Grand.
 */
using System;
using Irisium;
using Sce.PlayStation.Core;
using Sce.PlayStation.Core.Graphics;
using IrisiumApp.Container;

namespace IrisiumApp.Stage.View
{
    public class ViewManager
    {
        GameContainer container;

        CloudCollection cloudsDispFront;
        CloudCollection cloudsDispBack1;
        CloudCollection cloudsDispBack2;
        Sea sea;
        Cave cave;
        CaveOutShadow caveOutShadow;
        Sky sky;
        Moon moon;
        HighwayWall highwayWall;
        Lift lift;
        Earth earth;
        CrystalFrontCollection crystalsFront;
        CrystalBackCollection crystalsBack;
        MeteoriteManager meteorites;
        SpaceBack spaceBack;
        WhiteOut whiteOut;
        PlayerDown playerDown;

        /// <summary>
        /// Shared light and ground state; every layer that takes an environment reads this same
        /// instance.
        /// </summary>
        public StageEnvironment Environment
        {
            get;
            private set;
        }

        public ViewManager(GameContainer container)
        {
            this.container = container;
            this.sea = new Sea(this.container);
            this.moon = new Moon(container);
            this.sky = new Sky(this.container);
            this.cave = new Cave(this.container);
            this.caveOutShadow = new CaveOutShadow(this.container);

            //前背景
            this.cloudsDispFront = new CloudCollection();
            // Three front clouds from one resource that differ only in their numeric arguments;
            // BlendMode.Add brightens what lies beneath.
            this.cloudsDispFront.Add(new Cloud(this.container, this.container.Resouce.StageCloud01, 1.0f, 0.0f,   -70.0f, 410.0f, 1.0f, BlendMode.Add, 1.0f));
            this.cloudsDispFront.Add(new Cloud(this.container, this.container.Resouce.StageCloud01, 1.0f, 435.0f, -50.0f, 390.0f, 1.0f, BlendMode.Add, 1.0f));
            this.cloudsDispFront.Add(new Cloud(this.container, this.container.Resouce.StageCloud01, 1.0f, 870.0f, -60.0f, 400.0f, 1.0f, BlendMode.Add, 1.0f));

            this.cloudsDispBack1 = new CloudCollection();
            this.cloudsDispBack1.Add(new Cloud(this.container, this.container.Resouce.StageCloud02, 0.15f, 0.0f,   40.0f, 360.0f, 1.0f, BlendMode.Add, 1.0f));
            this.cloudsDispBack1.Add(new Cloud(this.container, this.container.Resouce.StageCloud02, 0.15f, 400.0f, 30.0f, 355.0f, 1.0f, BlendMode.Add, 1.0f));
            this.cloudsDispBack1.Add(new Cloud(this.container, this.container.Resouce.StageCloud02, 0.15f, 900.0f, 70.0f, 370.0f, 1.0f, BlendMode.Add, 1.0f));

            this.cloudsDispBack2 = new CloudCollection();
            // A single cloud makes up the farthest back cloud layer.
            this.cloudsDispBack2.Add(new Cloud(this.container, this.container.Resouce.StageCloud03, 0.05f, 0.0f,   100.0f, 310.0f, 3.0f, BlendMode.Add, 0.8f));
            
            this.crystalsFront = new CrystalFrontCollection();
            // Five front crystals from one resource, 250 apart in their last argument from 0 to
            // 1000; the back set below mirrors this spacing.
            this.crystalsFront.Add(new CrystalFront(this.container, this.container.Resouce.StageCrystalFront1,    0.0f));
            this.crystalsFront.Add(new CrystalFront(this.container, this.container.Resouce.StageCrystalFront1,  250.0f));
            this.crystalsFront.Add(new CrystalFront(this.container, this.container.Resouce.StageCrystalFront1,  500.0f));
            this.crystalsFront.Add(new CrystalFront(this.container, this.container.Resouce.StageCrystalFront1,  750.0f));
            this.crystalsFront.Add(new CrystalFront(this.container, this.container.Resouce.StageCrystalFront1, 1000.0f));

            this.crystalsBack = new CrystalBackCollection();
            this.crystalsBack.Add(new CrystalBack(this.container, this.container.Resouce.StageCrystalBack1,    0.0f));
            this.crystalsBack.Add(new CrystalBack(this.container, this.container.Resouce.StageCrystalBack1,  250.0f));
            this.crystalsBack.Add(new CrystalBack(this.container, this.container.Resouce.StageCrystalBack1,  500.0f));
            this.crystalsBack.Add(new CrystalBack(this.container, this.container.Resouce.StageCrystalBack1,  750.0f));
            this.crystalsBack.Add(new CrystalBack(this.container, this.container.Resouce.StageCrystalBack1, 1000.0f));

            this.Environment = new StageEnvironment(this.container);
            this.highwayWall = new HighwayWall(this.container);
            this.lift = new Lift(this.container);
            this.earth = new Earth(this.container);
            this.whiteOut = new WhiteOut(this.container);
            this.playerDown = new PlayerDown(this.container);
            this.meteorites = new MeteoriteManager(this.container);
            this.spaceBack = new SpaceBack(this.container);
        }

        public void Unload()
        {
            this.sea.Unload();
            this.moon.Unload();
            this.sky.Unload();
            this.cave.Unload();
            this.caveOutShadow.Unload();
            // Collections are unloaded by iterating their members.
            foreach (Cloud cloud in this.cloudsDispFront) cloud.Unload();
            foreach (Cloud cloud in this.cloudsDispBack1) cloud.Unload();
            foreach (Cloud cloud in this.cloudsDispBack2) cloud.Unload();
            foreach(CrystalFront crystal in this.crystalsFront)crystal.Unload();
            foreach(CrystalBack crystal in this.crystalsBack)crystal.Unload();
            this.highwayWall.Unload();
            this.lift.Unload();
            this.earth.Unload();
            this.whiteOut.Unload();
            this.playerDown.Unload();
            this.meteorites.Unload();
            this.spaceBack.Unload();
        }

        public void Update(int frame)
        {
            // Advanced first so every layer below reads this frame's light and ground values.
            this.Environment.Update(frame);
            // Sky, moon, sea, cave shadow, earth and the player sprite update without the
            // environment; Sea reads it only when drawn.
            this.sky.Update(frame);
            this.moon.Update(frame);
            this.cave.Update(frame, this.Environment);
            this.cloudsDispFront.Update(frame, this.Environment);
            this.cloudsDispBack1.Update(frame, this.Environment);
            this.cloudsDispBack2.Update(frame, this.Environment);
            this.highwayWall.Update(frame, this.Environment);
            this.crystalsFront.Update(frame, this.Environment);
            this.crystalsBack.Update(frame, this.Environment);
            this.lift.Update(frame, this.Environment);
            this.sea.Update(frame);
            this.caveOutShadow.Update(frame);
            this.earth.Update(frame);
            this.whiteOut.Update(frame, this.Environment);
            this.playerDown.Update(frame);
            this.meteorites.Update(frame, this.Environment);
            this.spaceBack.Update(frame, this.Environment);
        }

        public void DrawForeView(int frame)
        {
            // Fore pass: clouds, highway wall, lift, cave and crystals, with the white fade drawn
            // last so it covers everything in this pass.
            this.cloudsDispFront.Draw(frame, this.Environment);
            this.highwayWall.DrawForeView(frame, this.Environment);
            this.lift.DrawForeView(frame);
            this.cave.DrawForeView();
            this.crystalsFront.Draw(frame, this.Environment);
            this.whiteOut.Draw(frame);
        }

        public void DrawBackView(int frame)
        {
            // Back pass in painter's order: sky first, then the space backdrop, moon, sea and back
            // clouds, ending with the meteorites and the falling player sprite on top.
            this.sky.Draw();
            this.spaceBack.Draw(frame, this.Environment);
            this.moon.Draw(frame);
            // Below GameGraphic_Normal, the sea and both back cloud layers are skipped when
            // drawing, though they still update.
            if (this.container.Option.Data.GraphicLevel >= OptionManager.GameGraphic_Normal) this.sea.Draw(frame, this.Environment);
            if (this.container.Option.Data.GraphicLevel >= OptionManager.GameGraphic_Normal) {
                this.cloudsDispBack2.Draw(frame, this.Environment);
                this.cloudsDispBack1.Draw(frame, this.Environment);
            }
            // The moon's light is drawn separately, after the clouds, so it lies over them.
            this.moon.DrawLight(frame);
            this.highwayWall.DrawBackView(frame, this.Environment);
            this.caveOutShadow.Draw(frame, this.Environment);
            this.cave.DrawBackView();
            this.crystalsBack.Draw(frame, this.Environment);
            this.lift.DrawBackView(frame);
            this.earth.Draw(frame);
            this.meteorites.Draw(frame, this.Environment);
            this.playerDown.Draw(frame);
        }

        /// <summary>
        /// Snaps the sky to daytime and shows the sea and all three cloud layers.
        /// </summary>
        public void SkyRunStart()
        {
            this.sky.SetStatus(Sky.Status.Daytime);
            this.sea.SetStatus(Sea.Status.Active);
            this.cloudsDispFront.SetState(Cloud.State.OnTheSky);
            this.cloudsDispBack1.SetState(Cloud.State.OnTheSky);
            this.cloudsDispBack2.SetState(Cloud.State.OnTheSky);
        }

        public void CloudChangeToSky()
        {
            this.cloudsDispFront.ChangeToSky();
            this.cloudsDispBack1.ChangeToSky();
            this.cloudsDispBack2.ChangeToSky();
        }

        public void EnvironmentToEvening()
        {
            // Red takes 1800 frames while green and blue take 900, so red reaches its target
            // later. At the end, the sea's red channel is 255 and its blue is 127.
            this.Environment.RedLight.Change(1.0f, 2 * 900);
            this.Environment.GreenLight.Change(0.7f, 900);
            this.Environment.BlueLight.Change(0.5f, 900);
            this.sky.ChangeStatus(Sky.Status.Evening, 900);
        }

        public void EnvironmentToNight()
        {
            // Same timing as the evening cue, with the moon starting to rise.
            this.Environment.RedLight.Change(0.5f, 2 * 900);
            this.Environment.GreenLight.Change(0.5f, 900);
            this.Environment.BlueLight.Change(0.7f, 900);
            this.sky.ChangeStatus(Sky.Status.Night, 900);
            this.moon.SetState(Moon.Status.Rising);
        }

        public void HighwayStart()
        {
            // Unlike HighwayChangeToUp, the lights and sky snap with Set instead of easing.
            this.Environment.RedLight.Set(1.0f);
            this.Environment.GreenLight.Set(1.0f);
            this.Environment.BlueLight.Set(0.7f);
            this.highwayWall.SetState(HighwayWall.State.Keep);
            this.sky.SetStatus(Sky.Status.Night);
            this.moon.SetState(Moon.Status.State);

            // The highway wall becomes Environment.Grand until the cave cues reassign it.
            this.Environment.Grand = this.highwayWall;
        }

        public void HighwayChangeToUp()
        {
            // Lights ease over 300 frames.
            this.Environment.RedLight.Change(1.0f, 300);
            this.Environment.GreenLight.Change(1.0f, 300);
            this.Environment.BlueLight.Change(0.8f, 300);
            this.highwayWall.ChangeToUp();

            this.Environment.Grand = this.highwayWall;
        }

        public void HighwayDropDown()
        {
            // Passes through Keep before ToCave, so ToCave is always entered right after a Keep
            // transition.
            this.highwayWall.SetState(HighwayWall.State.Keep);
            this.highwayWall.SetState(HighwayWall.State.ToCave);
            this.caveOutShadow.SetStatus(CaveOutShadow.Status.Up);

            // The sky fades to black in 15 frames, the shortest sky change in this class.
            this.sky.ChangeStatus(Sky.Status.ToCave, 15);
            this.moon.SetState(Moon.Status.UpForOut);
        }

        public void HighwayLittleDown()
        {
            this.highwayWall.SetState(HighwayWall.State.ToLittleDown);
        }
        
        public void HighwayToUpForLittleDown()
        {
            this.highwayWall.SetState(HighwayWall.State.ToUpForLittleDown);
        }

        public void HighwayToCave()
        {
            // The cave and both crystal sets change state together in every cave cue, so they stay
            // in step.
            this.cave.SetStatus(Cave.Status.InUp);
            this.crystalsFront.SetState(CrystalFront.Status.InUp);
            this.crystalsBack.SetState(CrystalBack.Status.InUp);
            // Lights shift toward blue over 60 frames, and the cave becomes the ground.
            this.Environment.RedLight.Change(0.8f, 60);
            this.Environment.GreenLight.Change(0.8f, 60);
            this.Environment.BlueLight.Change(1.0f, 60);

            this.Environment.Grand = this.cave;
        }

        public void CaveStart()
        {
            // The instant version of HighwayToCave: the same lights and ground, but set at once.
            this.cave.SetStatus(Cave.Status.Active);
            this.crystalsFront.SetState(CrystalFront.Status.Active);
            this.crystalsBack.SetState(CrystalBack.Status.Active);
            this.Environment.RedLight.Set(0.8f);
            this.Environment.GreenLight.Set(0.8f);
            this.Environment.BlueLight.Set(1.0f);

            this.Environment.Grand = this.cave;
        }

        public void CaveBreak()
        {
            this.cave.SetStatus(Cave.Status.Brake);
            this.crystalsFront.SetState(CrystalFront.Status.Brake);
            this.crystalsBack.SetState(CrystalBack.Status.Brake);
        }

        public void CaveAccele()
        {
            this.cave.SetStatus(Cave.Status.Accele);
            this.crystalsFront.SetState(CrystalFront.Status.Accele);
            this.crystalsBack.SetState(CrystalBack.Status.Accele);
        }

        public void CaveToLift()
        {
            this.cave.SetStatus(Cave.Status.ToLift);
            // The lift starts coming in as the cave heads toward it.
            this.lift.SetStatus(Lift.Status.In);
            this.crystalsFront.SetState(CrystalFront.Status.ToLift);
            this.crystalsBack.SetState(CrystalBack.Status.ToLift);
        }

        public void LiftStandUp()
        {
            this.lift.SetStatus(Lift.Status.StandUp);
        }

        public void LiftUp()
        {
            // The cave and crystals move out downward while the lift rises.
            this.cave.SetStatus(Cave.Status.OutDown);
            this.lift.SetStatus(Lift.Status.LiftUp);
            this.crystalsFront.SetState(CrystalFront.Status.OutDown);
            this.crystalsBack.SetState(CrystalBack.Status.OutDown);
        }

        public void CaveOutShadowStart()
        {
            this.caveOutShadow.SetStatus(CaveOutShadow.Status.Active);
        }

        public void CaveOutShadowDown()
        {
            // The same sky, sea and back-cloud reset as LiftStart, but the lights ease to white
            // over 60 frames instead of snapping. The front clouds are left as they are.
            this.caveOutShadow.SetStatus(CaveOutShadow.Status.Down);

            this.sky.SetStatus(Sky.Status.Daytime);
            this.sea.SetStatus(Sea.Status.Down);
            this.cloudsDispBack1.SetState(Cloud.State.Down);
            this.cloudsDispBack2.SetState(Cloud.State.Down);

            this.Environment.RedLight.Change(1.0f, 60);
            this.Environment.GreenLight.Change(1.0f, 60);
            this.Environment.BlueLight.Change(1.0f, 60);
        }

        public void LiftStart()
        {
            this.sky.SetStatus(Sky.Status.Daytime);
            this.sea.SetStatus(Sea.Status.Down);
            this.cloudsDispBack1.SetState(Cloud.State.Down);
            this.cloudsDispBack2.SetState(Cloud.State.Down);
            
            // Unlike CaveOutShadowDown, the lift is put straight into LiftUp, and the lights jump
            // to white.
            this.lift.SetStatus(Lift.Status.LiftUp);
            this.Environment.RedLight.Set(1.0f);
            this.Environment.GreenLight.Set(1.0f);
            this.Environment.BlueLight.Set(1.0f);
        }

        public void NightCloudAndSeaDown()
        {
            // Unlike the lift cues, this also sends the front clouds down.
            this.sea.SetStatus(Sea.Status.Down);
            this.cloudsDispFront.SetState(Cloud.State.Down);
            this.cloudsDispBack1.SetState(Cloud.State.Down);
            this.cloudsDispBack2.SetState(Cloud.State.Down);
        }

        public void SkyToSpace()
        {
            // Eases the sky to the black-over-blue space palette over 450 frames.
            this.sky.ChangeStatus(Sky.Status.Space, 450);
        }

        public void SkyEnding()
        {
            // Snaps to space first, so the 3600-frame (60 * 60) ease to daytime starts from the
            // space palette.
            this.sky.SetStatus(Sky.Status.Space);
            this.sky.ChangeStatus(Sky.Status.Daytime, 60 * 60);
        }

        public void EarthDisable()
        {
            this.earth.SetStatus(Earth.Status.Disable);
        }

        public void EarthActive()
        {
            // Snaps the sky to space before the earth appears.
            this.sky.SetStatus(Sky.Status.Space);
            this.earth.SetStatus(Earth.Status.Active);
        }

        public void EarthDownOut()
        {
            // Fades the space backdrop in over its 600-frame counter as the earth moves out.
            this.spaceBack.Start();
            this.earth.SetStatus(Earth.Status.DownOut);
        }

        public void EarthZoomOut()
        {
            this.earth.SetStatus(Earth.Status.ZoomOut);
        }

        public void EarthZoomIn()
        {
            this.earth.SetStatus(Earth.Status.ZoomIn);
        }

        public void EarthEndingIn()
        {
            this.sky.SetStatus(Sky.Status.Space);
            // Fades the space backdrop out while the earth comes back in for the ending.
            this.spaceBack.Out();
            this.earth.SetStatus(Earth.Status.EndingIn);
        }

        public void MeteoritesStart()
        {
            this.meteorites.Start();
        }

        public void SkyDisable()
        {
            // Hides the sky; its colors stay frozen until it is given a palette status again.
            this.sky.SetStatus(Sky.Status.Disible);
        }

        public void MeteoritesToOverRight()
        {
            this.meteorites.ToOverRight();
        }

        public void MeteoritesToUp()
        {
            this.meteorites.ToUp();
        }

        public void MeteoritesEnd()
        {
            this.meteorites.End();
        }

        public void WhiteInStart()
        {
            // Fades to white over 150 frames; the screen then stays white until WhiteOutStart.
            this.whiteOut.SetStatus(WhiteOut.Status.In);
        }

        public void WhiteOutStart()
        {
            // Clears the white over 300 frames, after which the overlay disables itself.
            this.whiteOut.SetStatus(WhiteOut.Status.Out);
        }

        public void EndingPlayerStart()
        {
            // Status is set first so scale becomes 1.0. The sprite then travels 700 pixels up,
            // from y 600 to -100, which takes about 934 frames at 0.75 per frame.
            this.playerDown.SetStatus(PlayerDown.Status.Down);
            this.playerDown.SetPosition(250.0f, 600.0f);
            this.playerDown.SetTargetPosition(250.0f, -100.0f);
        }

        public void EndingPlayerZoomOut()
        {
            // Retargets down to y 500 while shrinking; the sprite disables itself after about 334
            // frames, having moved up to about 250 pixels toward the target.
            this.playerDown.SetStatus(PlayerDown.Status.ZoomOut);
            this.playerDown.SetTargetPosition(250.0f, 500.0f);
        }

        public void EndingSeaUp()
        {
            // Brings the sea up from the bottom of the window and puts all three cloud layers into
            // EndingUp.
            this.sea.SetStatus(Sea.Status.EndingUp);
            this.cloudsDispFront.SetState(Cloud.State.EndingUp);
            this.cloudsDispBack1.SetState(Cloud.State.EndingUp);
            this.cloudsDispBack2.SetState(Cloud.State.EndingUp);
        }
    }
}
