/*
 * Spins a wheel around its Y axis with a LeanTween ease-out and turns its resting angle into a
 * score from spinOucomes. A click starts a spin only while the wheel is unlocked and not already
 * spinning. When the tween completes, the wheel locks itself and WheelHasStopped reports the value
 * to the manager. UnlockWheel must be called before the next click can spin it.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Games.WheelOfFortune
{
    public class Game_WheelOfFortune_Wheel : MonoBehaviour
    {
        [SerializeField] private Game_WheelOfFortune_Mananger manager;
        [SerializeField] private int[] spinOucomes = null;
        /// <summary>
        /// Width of one wheel slice in degrees; 360 / 15 gives 24 slices.
        /// </summary>
        private const int pieAngle = 15;
        [SerializeField] bool isSpinning;
        private Transform rotatingPart;
        [SerializeField] private float pointerAngleOffset;
        [SerializeField] private bool isWheelLocked = true;

        void Start()
        {
            // The first child is the part that turns.
            rotatingPart = transform.GetChild(0);
        }

        public void SpinWheel()
        {
            isSpinning = true;
            float spinTime = Random.Range(3f, 4f);

            // The integer overload is used, so the wheel makes one to just under two extra turns:
            // 360 to 719 degrees.
            float randomSpin = Random.Range(360, 720);

            float startAngle = rotatingPart.eulerAngles.y;

            float targetAngle = startAngle + randomSpin;

            // Remainder against half a slice. For example, a target of 458.5 gives 1, which is
            // raised by 2 to 460.5; a remainder of exactly 7 is pulled back by 1.
            float leftOver = targetAngle % 7.5f;

            print("targetAngle= " + targetAngle);
            print("LEFTOVER= " + leftOver);

            if (leftOver <= 2)
            {
                targetAngle += 2;
            }
            else
            if (leftOver == 7)
            {
                targetAngle -= 1;
            }


            manager.HideSpinningMessage();

            LeanTween.value(rotatingPart.gameObject, startAngle, targetAngle, spinTime)
               .setEaseOutQuart()
               .setOnUpdate((float value) =>
               {
                   rotatingPart.eulerAngles = new Vector3(
                       rotatingPart.eulerAngles.x,
                       value,
                       rotatingPart.eulerAngles.z
                   );
               })
                   .setOnComplete(() =>
                   {
                       // Locked before the result is reported, so no click can start a second spin
                       // while it is handled.
                       LockWheel();
                       isSpinning = false;
                       WheelHasStopped();
                   });
        }

        public void WheelHasStopped()
        {
            //the value of angle we have taken from the rotation of the wheel
            float finalAngle = rotatingPart.eulerAngles.y;

            //we aren't sure how much value the rotation it has stored (we have seen its been 2000+)
            //% 360 (the number of degrees in a circle)
            //gets you the point on the circle 
            finalAngle %= 360;


            // Measures the angle against the direction of rotation, shifts it by the pointer
            // offset and divides by the slice width. For example, 100 degrees with no offset gives
            // 260 / 15 = 17.3, so slice 17, then wrapped by the number of outcomes.
            int sector = Mathf.FloorToInt(((360f - finalAngle + pointerAngleOffset) % 360f) / pieAngle) % spinOucomes.Length;

            int pointerValue = spinOucomes[sector];

            Debug.Log($"pointer: {pointerValue} (index: {sector})");

            // Send the score back
            manager.ReceiveSpinResult(pointerValue);
        }

        /// <summary>
        /// Unity calls this on a click over this object's collider; a locked or spinning wheel
        /// ignores it.
        /// </summary>
        public void OnMouseDown()
        {
            print("pressed!!!!!");
            if (isWheelLocked)
                return;

            if (isSpinning)
                return;

            SpinWheel();
        }

        public void LockWheel()
        {
            print("wheel is Locked");
            manager.SpinMessage.gameObject.SetActive(false);
            isWheelLocked = true;
        }

        public void UnlockWheel()
        {
            print("wheel is unlocked");
            isWheelLocked = false;
        }
    }
}
