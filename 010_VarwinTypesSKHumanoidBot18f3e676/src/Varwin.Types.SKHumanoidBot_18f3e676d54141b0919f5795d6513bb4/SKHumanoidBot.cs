using UnityEngine;
using Varwin.Public;

namespace Varwin.Types.SKHumanoidBot_18f3e676d54141b0919f5795d6513bb4
{
    // A bot that walks Forward metres a second and turns Rotation degrees a second about its up axis;
    // while Jumping it rises and falls back to where it left the ground.
    public class SKHumanoidBot : VarwinObject
    {
        private const float JumpSpeed = 4f;
        private const float Gravity = 9.81f;

        public float Forward;
        public float Rotation;
        public bool Jumping;

        private float _height;
        private float _verticalSpeed = JumpSpeed;

        public void Jump()
        {
            Jumping = true;
        }

        private void Update()
        {
            transform.Rotate(new Vector3(0f, Rotation * Time.deltaTime, 0f));
            transform.position += transform.forward * (Forward * Time.deltaTime);
            if (!Jumping)
            {
                return;
            }

            _verticalSpeed -= Gravity * Time.deltaTime;
            var height = Mathf.Max(_height + _verticalSpeed * Time.deltaTime, 0f);
            transform.position += Vector3.up * (height - _height);
            _height = height;
            if (_height <= 0f)
            {
                Jumping = false;
                _verticalSpeed = JumpSpeed;
            }
        }
    }
}
