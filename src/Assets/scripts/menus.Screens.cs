/*
 * Menu screen navigation for the menus class, working through shared state. Each Go… method hides
 * one button group, shows another, rebuilds the row of selector dots in dot_arr and sets menu_id.
 * OnGUI reads menu_id every GUI call to draw the version label, the loading fade or the timed
 * return from a blacked-out state. Car and track lock checks compare encoded unlock thresholds
 * against ChallengePassed, and a single race is handed to the race scene through PlayerPrefs.
 * GoTracks destroys mycar and the car dots, so a display car and a dot row must already exist when
 * it runs; GoBackCars rebuilds both.
 */
using System;
using UnityEngine;

public partial class menus : MonoBehaviour
{
    public virtual void OnGUI()
    {
        // Only ids 5 and 100, and ids above 100, do any work here; every other id returns early or
        // falls through without drawing.
        if (menu_id == 0) {
            return;
        }
        if (menu_id == 1) {
            return;
        }
        if (menu_id == 2) {
            return;
        }
        if (menu_id == 3) {
            return;
        }
        if (menu_id == 4) {
            return;
        }
        if (menu_id == 11) {
            return;
        }
        if (menu_id == 12) {
            return;
        }
        if (menu_id == 13) {
            return;
        }
        if (menu_id == 14) {
            return;
        }
        if (menu_id == 15) {
            return;
        }
        else
        {
            if (menu_id == 5)
            {
                // Draws a 40×20 pixel label in the bottom-right corner holding the build version.
                GUI.Label(new Rect(Screen.width - 40, Screen.height - 20, 40, 20), Config.bundleVersion);
            }
            else
            {
                if (menu_id == 31)
                {
                    return;
                }
                if (menu_id == 32)
                {
                    return;
                }
                if (menu_id == 33)
                {
                    return;
                }
                if (menu_id == 34)
                {
                    return;
                }
                if (menu_id == 35)
                {
                    return;
                }
                if (menu_id == 41)
                {
                    return;
                }
                if (menu_id == 100)
                {
                    // Covers the whole screen with fadeTexture. GoStartSingle sets this id while
                    // the race scene loads.
                    GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), fadeTexture);
                }
                else
                {
                    // An id above 100 is a menu id plus 100, held until black_count runs out. With
                    // black_count 2 and id 111, successive calls leave the count at 1 and then 0,
                    // and the next call restores id 11 and leaves the count at -1.
                    if (menu_id > 100)
                    {
                        if (black_count == 0)
                        {
                            menu_id -= 100;
                        }
                        black_count--;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Wraps an index that is at most one step outside 0..count-1. With count 5, index 5 gives 0,
    /// -1 gives 4 and 3 stays 3. An index of 2*count or more, or below -count, stays out of range.
    /// </summary>
    public virtual int CircleIndex(int index, int count)
    {
        if (index <= count - 1)
        {
            if (index >= 0)
            {
                return index;
            }
            else
            {
                return index + count;
            }
        }
        else
        {
            return index - count;
        }
    }

    public virtual void InstanCar(int CarIndex)
    {
        // The car is spawned at the origin, turned 140° about world up as a showroom pose, and
        // kept as mycar so that GoTracks and GoChallenge can destroy it later.
        mycar = Instantiate(Cars[CarIndex], Vector3.zero, Quaternion.identity);
        mycar.transform.Rotate(Vector3.up * 140, Space.World);
        mycar.Enabled = false;
        // The Rigidbody is removed and the Controller disabled so the display car neither falls
        // nor drives.
        Rigidbody rb = (Rigidbody) mycar.GetComponent(typeof(Rigidbody));
        Destroy(rb);
        carController = (Controller) mycar.GetComponent(typeof(Controller));
        carController.Enabled = false;
    }

    /// <summary>
    /// Turns a button transform into a pixel Rect. localPosition is the centre in screen fractions,
    /// and the size is localScale times localEulerAngles per axis. On 800×480 with position
    /// (0.5,0.5), scale (0.2,0.1) and angles (1,1), the result is x 320, y 216, w 160, h 48.
    /// </summary>
    public virtual Rect ButtRect(Transform butt)
    {
        return new Rect(Screen.width * (butt.localPosition.x - 0.5f * butt.localScale.x * butt.localEulerAngles.x), Screen.height * (butt.localPosition.y - 0.5f * butt.localScale.y * butt.localEulerAngles.y), Screen.width * butt.localScale.x * butt.localEulerAngles.x, Screen.height * butt.localScale.y * butt.localEulerAngles.y);
    }

    /// <summary>
    /// Toggles the GUITexture and GUIText on every button; a button missing either component is
    /// skipped for that component.
    /// </summary>
    public virtual void ShowButts(Transform[] butt_arr, bool show)
    {
        foreach (Transform butt in butt_arr)
        {
            GUITexture texture = (GUITexture) butt.GetComponent(typeof(GUITexture));
            if (texture != null)
            {
                texture.enabled = show;
            }
            GUIText textField = (GUIText) butt.GetComponent(typeof(GUIText));
            if (textField != null)
            {
                textField.enabled = show;
            }
        }
    }

    /// <summary>
    /// Stores each button's width/height ratio in scale.z so ButtScreenRatio can recover the
    /// original height later. Example: x 0.2, y 0.1 gives z 2.
    /// </summary>
    public virtual void ButtRatio(Transform[] butt_arr)
    {
        foreach (Transform butt in butt_arr)
        {
            float ratio = butt.localScale.x / butt.localScale.y;
            Vector3 scale = butt.localScale;
            scale.z = ratio;
            butt.localScale = scale;
        }
    }

    /// <summary>
    /// Needs ButtRatio to have run first, because x/z then equals the original y. The new y is that
    /// height times ratio·480/800, so a ratio of 800/480 leaves the height unchanged. With y 0.1
    /// and ratio 2, y becomes 0.12.
    /// </summary>
    public virtual void ButtScreenRatio(Transform[] butt_arr, float ratio)
    {
        foreach (Transform butt in butt_arr)
        {
            float scrn_ratio = (butt.localScale.x / (butt.localScale.z)) * ratio / 800 * 480;
            Vector3 scale = butt.localScale;
            scale.y = scrn_ratio;
            butt.localScale = scale;
        }
    }

    public virtual bool isCarUnlocked(int car_id)
    {
        // Values below 100 are thresholds on cup 0's passed count; values of 100 and up are cup 1
        // thresholds offset by 100. Example: 103 is unlocked once ChallengePassed[1] is 3 or more.
        return (cars_unlock[car_id] < 100 && cars_unlock[car_id] <= ChallengePassed[0]) || (cars_unlock[car_id] >= 100 && cars_unlock[car_id] - 100 <= ChallengePassed[1]);
    }

    public virtual bool isCarUnlocking(int car_id)
    {
        // True only when the threshold equals the passed count exactly and the selected
        // ChallengeCup is the cup the threshold belongs to.
        return (ChallengeCup == 0 && cars_unlock[car_id] < 100 && cars_unlock[car_id] == ChallengePassed[0]) || (ChallengeCup == 1 && cars_unlock[car_id] >= 100 && cars_unlock[car_id] - 100 == ChallengePassed[1]);
    }

    public virtual bool isTrackUnlocked(int track_id)
    {
        // Uses the same threshold encoding as isCarUnlocked, read from tracks_unlock.
        return (tracks_unlock[track_id] < 100 && tracks_unlock[track_id] <= ChallengePassed[0]) || (tracks_unlock[track_id] >= 100 && tracks_unlock[track_id] - 100 <= ChallengePassed[1]);
    }

    public virtual bool isTrackUnlocking(int track_id)
    {
        // Uses the same exact-match and cup rule as isCarUnlocking, for tracks.
        return (ChallengeCup == 0 && tracks_unlock[track_id] < 100 && tracks_unlock[track_id] == ChallengePassed[0]) || (ChallengeCup == 1 && tracks_unlock[track_id] >= 100 && tracks_unlock[track_id] - 100 == ChallengePassed[1]);
    }

    /// <summary>
    /// Writes the level to PlayerPrefs under fixed key names, with per-car keys suffixed by slot
    /// index. level.car_id, car_speed and car_grid must each hold at least CarCount entries.
    /// </summary>
    public virtual void SetLevel(Challenge level)
    {
        PlayerPrefs.SetInt("Game Type", level.game_type);
        PlayerPrefs.SetInt("Track ID", level.track_id);
        PlayerPrefs.SetInt("Game Laps", level.GameLaps);
        PlayerPrefs.SetInt("Car Count", level.CarCount);
        for (int i = 0; i < level.CarCount; i++)
        {
            PlayerPrefs.SetInt("Car ID" + i, level.car_id[i]);
            PlayerPrefs.SetFloat("Car Speed" + i, level.car_speed[i]);
            PlayerPrefs.SetInt("Car Grid" + i, level.car_grid[i]);
        }
        PlayerPrefs.SetFloat("Attack Time", level.attack_time);
    }

    public virtual void GoSingleRace()
    {
        int i;
        ShowButts(main_butt, false);
        ShowButts(car_butt, true);
        dot_arr = new Transform[Cars.Length];
        for (i = 0; i < Cars.Length; i++)
        {
            // Dots are 0.05 apart and centred on 0.5. With 5 cars the x positions are 0.4, 0.45,
            // 0.5, 0.55 and 0.6.
            dot_arr[i] = Instantiate(select_dot, new Vector3(0.5f - 0.025f * (Cars.Length - 1) + i * 0.05f, 0.19f, 0), Quaternion.identity);
        }
        ((GUITexture) dot_arr[carId].GetComponent(typeof(GUITexture))).texture = dot_tex[1];
        // Tilts the camera 6° and narrows the field of view for the car showroom view. The
        // locked-car overlay on challenge_butt[8] then follows the current car's lock state.
        this.transform.localEulerAngles = new Vector3(6, 0, 0);
        this.transform.camera.fieldOfView = 32;
        if (!isCarUnlocked(carId))
        {
            ((GUITexture) challenge_butt[8].GetComponent(typeof(GUITexture))).enabled = true;
        }
        else
        {
            ((GUITexture) challenge_butt[8].GetComponent(typeof(GUITexture))).enabled = false;
        }
        menu_id = 11;
    }

    public virtual void GoTracks()
    {
        // The track_butt[6] texture set first is overwritten by the lock branch below, which picks
        // either the dark image or the track image.
        int i;
        ((GUITexture) track_butt[6].GetComponent(typeof(GUITexture))).texture = Tracks_menu[track_id];
        ShowButts(car_butt, false);
        ShowButts(track_butt, true);
        // Destroys the showroom car and the car dots before building one dot per track; mycar must
        // be set at this point.
        Destroy(mycar.gameObject);
        for (i = 0; i < dot_arr.Length; i++)
        {
            Destroy(dot_arr[i].gameObject);
        }
        dot_arr = new Transform[Tracks_menu.Length];
        for (i = 0; i < Tracks_menu.Length; i++)
        {
            dot_arr[i] = Instantiate(select_dot, new Vector3(0.5f - 0.025f * (Tracks_menu.Length - 1) + i * 0.05f, 0.19f, 0), Quaternion.identity);
        }
        ((GUITexture) dot_arr[track_id].GetComponent(typeof(GUITexture))).texture = dot_tex[1];
        // A locked track shows the overlay, blanks the lap count and hides track_butt[9]; an
        // unlocked one shows its lap count and preview.
        if (!isTrackUnlocked(track_id))
        {
            ((GUITexture) challenge_butt[8].GetComponent(typeof(GUITexture))).enabled = true;
            ((GUIText) track_butt[7].GetComponent(typeof(GUIText))).text = string.Empty;
            ((GUITexture) track_butt[6].GetComponent(typeof(GUITexture))).texture = Tracks_menu_dark;
            ((GUITexture) track_butt[9].GetComponent(typeof(GUITexture))).enabled = false;
        }
        else
        {
            ((GUITexture) challenge_butt[8].GetComponent(typeof(GUITexture))).enabled = false;
            ((GUIText) track_butt[7].GetComponent(typeof(GUIText))).text = GameLaps.ToString();
            ((GUITexture) track_butt[6].GetComponent(typeof(GUITexture))).texture = Tracks_menu[track_id];
            ((GUITexture) track_butt[9].GetComponent(typeof(GUITexture))).enabled = true;
        }
        menu_id = 12;
    }

    public virtual void TracksLeft()
    {
        ((GUITexture) dot_arr[track_id].GetComponent(typeof(GUITexture))).texture = dot_tex[0];
        track_id = CircleIndex(track_id - 1, Tracks_menu.Length);
        ((GUITexture) dot_arr[track_id].GetComponent(typeof(GUITexture))).texture = dot_tex[1];
        if (!isTrackUnlocked(track_id))
        {
            ((GUIText) track_butt[7].GetComponent(typeof(GUIText))).text = string.Empty;
            ((GUITexture) track_butt[9].GetComponent(typeof(GUITexture))).enabled = false;
        }
        else
        {
            ((GUIText) track_butt[7].GetComponent(typeof(GUIText))).text = GameLaps.ToString();
            ((GUITexture) track_butt[9].GetComponent(typeof(GUITexture))).enabled = true;
        }
        // Spawns a copy of the preview at x -0.3, left of the visible 0–1 range. slide_count 10
        // and menu_id 16 are left for later frames, since OnGUI takes no action on id 16.
        track_inst = Instantiate(track_butt[6], new Vector3(-0.3f, 0.51f, 0), Quaternion.identity);
        slide_count = 10;
        menu_id = 16;
        // This lock check gives the new copy its texture (dark when locked) rather than changing
        // track_butt[6].
        if (!isTrackUnlocked(track_id))
        {
            ((GUITexture) challenge_butt[8].GetComponent(typeof(GUITexture))).enabled = true;
            ((GUIText) track_butt[7].GetComponent(typeof(GUIText))).text = string.Empty;
            ((GUITexture) track_inst.GetComponent(typeof(GUITexture))).texture = Tracks_menu_dark;
            ((GUITexture) track_butt[9].GetComponent(typeof(GUITexture))).enabled = false;
        }
        else
        {
            ((GUITexture) challenge_butt[8].GetComponent(typeof(GUITexture))).enabled = false;
            ((GUIText) track_butt[7].GetComponent(typeof(GUIText))).text = GameLaps.ToString();
            ((GUITexture) track_inst.GetComponent(typeof(GUITexture))).texture = Tracks_menu[track_id];
            ((GUITexture) track_butt[9].GetComponent(typeof(GUITexture))).enabled = true;
        }
    }

    public virtual void TracksRight()
    {
        ((GUITexture) dot_arr[track_id].GetComponent(typeof(GUITexture))).texture = dot_tex[0];
        track_id = CircleIndex(track_id + 1, Tracks_menu.Length);
        ((GUITexture) dot_arr[track_id].GetComponent(typeof(GUITexture))).texture = dot_tex[1];
        if (!isTrackUnlocked(track_id))
        {
            ((GUIText) track_butt[7].GetComponent(typeof(GUIText))).text = string.Empty;
            ((GUITexture) track_butt[9].GetComponent(typeof(GUITexture))).enabled = false;
        }
        else
        {
            ((GUIText) track_butt[7].GetComponent(typeof(GUIText))).text = GameLaps.ToString();
            ((GUITexture) track_butt[9].GetComponent(typeof(GUITexture))).enabled = true;
        }
        // The copy starts at x 1.3, right of the screen, with menu_id 17 for the rightward case.
        track_inst = Instantiate(track_butt[6], new Vector3(1.3f, 0.51f, 0), Quaternion.identity);
        slide_count = 10;
        menu_id = 17;
        // As in TracksLeft, the texture goes on the new copy.
        if (!isTrackUnlocked(track_id))
        {
            ((GUITexture) challenge_butt[8].GetComponent(typeof(GUITexture))).enabled = true;
            ((GUIText) track_butt[7].GetComponent(typeof(GUIText))).text = string.Empty;
            ((GUITexture) track_inst.GetComponent(typeof(GUITexture))).texture = Tracks_menu_dark;
            ((GUITexture) track_butt[9].GetComponent(typeof(GUITexture))).enabled = false;
        }
        else
        {
            ((GUITexture) challenge_butt[8].GetComponent(typeof(GUITexture))).enabled = false;
            ((GUIText) track_butt[7].GetComponent(typeof(GUIText))).text = GameLaps.ToString();
            ((GUITexture) track_inst.GetComponent(typeof(GUITexture))).texture = Tracks_menu[track_id];
            ((GUITexture) track_butt[9].GetComponent(typeof(GUITexture))).enabled = true;
        }
    }

    public virtual void GoStartSingle()
    {
        int i;
        // Builds single_level from the current menu choices, with game_type fixed at 1.
        single_level.game_type = 1;
        single_level.track_id = track_id;
        single_level.GameLaps = GameLaps;
        single_level.CarCount = CarCount;
        for (i = 0; i < CarCount; i++)
        {
            if (i == 0)
            {
                single_level.car_id[i] = carId;
                // A speed setting maps as setting·0.25 + 0.5, so settings 0, 2 and 4 give 0.5, 1.0
                // and 1.5.
                single_level.car_speed[i] = SpeedP * 0.25f + 0.5f;
            }
            else
            {
                // AI cars take the cars following the player's, wrapped by CircleIndex. This stays
                // in range while CarCount does not exceed Cars.Length.
                single_level.car_id[i] = CircleIndex(carId + i, Cars.Length);
                single_level.car_speed[i] = SpeedAI * 0.25f + 0.5f;
            }
            // With CarCount 4, slots 0 to 3 get grid values -7, -5, -3 and -1, so the player gets
            // the most negative value.
            single_level.car_grid[i] = (i - CarCount + 1) * 2 - 1;
        }
        SetLevel(single_level);
        // Marks the run as a non-replay with challenge level -1 and cup 0, unlike a challenge
        // launch.
        PlayerPrefs.SetInt("Replay", 0);
        PlayerPrefs.SetInt("ChallengeLevel", -1);
        PlayerPrefs.SetInt("ChallengeCup", 0);
        GoogleAnalytics.LogScreen("Single_" + carId + "_" + track_id);
        // Loads build scene 2; setting menu_id to 100 makes OnGUI cover the screen with the fade
        // texture meanwhile.
        Application.LoadLevel(2);
        menu_id = 100;
    }

    /// <summary>
    /// Undoes GoTracks: swaps the button groups back, replaces the track dots with car dots and
    /// re-spawns the car that GoTracks destroyed.
    /// </summary>
    public virtual void GoBackCars()
    {
        int i;
        ShowButts(track_butt, false);
        ShowButts(car_butt, true);
        for (i = 0; i < dot_arr.Length; i++)
        {
            Destroy(dot_arr[i].gameObject);
        }
        dot_arr = new Transform[Cars.Length];
        for (i = 0; i < Cars.Length; i++)
        {
            dot_arr[i] = Instantiate(select_dot, new Vector3(0.5f - 0.025f * (Cars.Length - 1) + i * 0.05f, 0.19f, 0), Quaternion.identity);
        }
        ((GUITexture) dot_arr[carId].GetComponent(typeof(GUITexture))).texture = dot_tex[1];
        InstanCar(carId);
        if (!isCarUnlocked(carId))
        {
            ((GUITexture) challenge_butt[8].GetComponent(typeof(GUITexture))).enabled = true;
        }
        else
        {
            ((GUITexture) challenge_butt[8].GetComponent(typeof(GUITexture))).enabled = false;
        }
        menu_id = 11;
    }

    public virtual void GoChallenge()
    {
        int i;
        ((GUITexture) challenge_butt[0].GetComponent(typeof(GUITexture))).texture = challenge_menu[ChallengeCup + 1];
        // Opens on the first unpassed level, clamped to the last level once every level is passed.
        ChallengeLevel = ChallengePassed[ChallengeCup];
        if (ChallengeLevel > challengelist.All_Challenges[ChallengeCup].levels.Length - 1)
        {
            ChallengeLevel = challengelist.All_Challenges[ChallengeCup].levels.Length - 1;
        }
        ShowButts(main_butt, false);
        ShowButts(challenge_butt, true);
        // Unity's overloaded null check also treats an already destroyed car as null, so this
        // skips both cases.
        if (mycar != null)
        {
            Destroy(mycar.gameObject);
        }
        dot_arr = new Transform[challengelist.All_Challenges[ChallengeCup].levels.Length];
        // Dots share a 0.96 screen width. With 8 levels, dist is 0.12 and the x positions run from
        // 0.08 to 0.92.
        float dist = 0.96f / challengelist.All_Challenges[ChallengeCup].levels.Length;
        for (i = 0; i < challengelist.All_Challenges[ChallengeCup].levels.Length; i++)
        {
            dot_arr[i] = Instantiate(select_dot, new Vector3(0.5f - 0.5f * dist * (challengelist.All_Challenges[ChallengeCup].levels.Length - 1) + i * dist, 0.175f, 0), Quaternion.identity);
            // Passed levels get dot_tex[2]; the current level's dot is then set to dot_tex[1] even
            // if it was passed.
            if (i < ChallengePassed[ChallengeCup])
            {
                ((GUITexture) dot_arr[i].GetComponent(typeof(GUITexture))).texture = dot_tex[2];
            }
        }
        ((GUITexture) dot_arr[ChallengeLevel].GetComponent(typeof(GUITexture))).texture = dot_tex[1];
        ((GUIText) challenge_butt[3].GetComponent(typeof(GUIText))).text = (ChallengeLevel + 1) + "/" + challengelist.All_Challenges[ChallengeCup].levels.Length;
        ((GUITexture) challenge_butt[6].GetComponent(typeof(GUITexture))).texture = Tracks_menu[challengelist.All_Challenges[ChallengeCup].levels[ChallengeLevel].track_id];
        ((GUITexture) challenge_butt[7].GetComponent(typeof(GUITexture))).texture = Cars_menu[challengelist.All_Challenges[ChallengeCup].levels[ChallengeLevel].car_id[0]];
        ((GUIText) challenge_butt[9].GetComponent(typeof(GUIText))).text = challengelist.All_Challenges[ChallengeCup].levels[ChallengeLevel].GameLaps.ToString();
        ((GUITexture) challenge_butt[10].GetComponent(typeof(GUITexture))).texture = race_type[challengelist.All_Challenges[ChallengeCup].levels[ChallengeLevel].game_type];
        ((GUIText) challenge_butt[11].GetComponent(typeof(GUIText))).text = (ChallengePassed[ChallengeCup] * 100 / challengelist.All_Challenges[ChallengeCup].levels.Length).ToString();
        // The percentage uses integer division, so 3 of 8 passed shows 37. challenge_butt[13] is
        // shown only for a level already passed.
        if (ChallengeLevel < ChallengePassed[ChallengeCup])
        {
            ((GUITexture) challenge_butt[13].GetComponent(typeof(GUITexture))).enabled = true;
        }
        else
        {
            ((GUITexture) challenge_butt[13].GetComponent(typeof(GUITexture))).enabled = false;
        }
        // The overlay on challenge_butt[8] is shown only for a level beyond the passed count.
        if (ChallengeLevel > ChallengePassed[ChallengeCup])
        {
            ((GUITexture) challenge_butt[8].GetComponent(typeof(GUITexture))).enabled = true;
        }
        else
        {
            ((GUITexture) challenge_butt[8].GetComponent(typeof(GUITexture))).enabled = false;
        }
        menu_id = 2;
    }
}
