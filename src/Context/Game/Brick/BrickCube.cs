/*
 * Runs one numbered cube in a physics merge game. One of the Set methods configures the cube as a
 * normal, hammer, all-merging or red-packet cube by setting its flags, mass, a pop-in scale tween,
 * its text labels and a skin material. Physics callbacks then drive it: any collision adds spin
 * and may play a sound, and cube hits also add an upward hop. While its trigger overlaps another
 * cube's trigger, a freed hammer blasts nearby bodies and removes itself; otherwise the pair is
 * handed to BrickManager.CubeTogether to merge. Labels and materials both come from number, so
 * number must be set before ResetCubeSkin runs.
 */
using System.Collections;
using System.Collections.Generic;
using com.bribevex.Common;
using com.bribevex.SDK;
using DG.Tweening;
using TMPro;
using UnityEngine;

namespace com.bribevex.Context.Game.Brick
{
    public class BrickCube : MonoBehaviour
    {
        /// <summary>
        /// 砖块死亡时间
        /// </summary>
        public float EnterDeadLine;
        public BrickManager brickManager;
        /// <summary>
        /// Only a hammer with freedom set explodes on trigger contact; a hammer without it falls
        /// through to the merge check with its level of 0.
        /// </summary>
        public bool freedom = false;/*创建在地面上*/
        private Rigidbody rigidbody;
        /// <summary>
        /// Set just before the hammer destroys itself in OnTriggerStay, and read by DestroyHammer.
        /// </summary>
        private bool isDestroyed = false;
        /// <summary>
        /// 是否是打锤子
        /// </summary>
        public bool isHammer = false;
        /// <summary>
        /// 是否是 2048 万能块
        /// </summary>
        public bool isColorfull = false;
        /// <summary>
        /// 砖块等级
        /// </summary>
        public int level = 0;
        /// <summary>
        /// 数字
        /// </summary>
        public int number = 0;

        public Color color;
        /// <summary>
        /// Position where the collision sound last played; it starts at the origin, so the first
        /// collision more than 1.5 units from the origin plays the sound.
        /// </summary>
        private Vector3 lastPosition = Vector3.zero;

        public Transform Box;
        private int rotateSpeed = 20;
        /// <summary>
        /// 是否是红包
        /// </summary>
        public bool isRedPacketCube = false;

        /// <summary>
        /// Frames of spin still left; Update uses one per frame and CubeRotateFrame adds more, so
        /// repeated hits stack rather than reset the count.
        /// </summary>
        public int rotateFrame=0;
        private void Start()
        {
            // Cached for OnCollisionEnter.
            rigidbody = transform.GetComponent<Rigidbody>();
        }

        void Update()
        {
            if (rotateFrame > 0)
            {
                // Each frame turns the cube about Y at 1000 degrees per second and about X and Z
                // at a random rate up to 100 degrees per second either way, so the spin lasts
                // rotateFrame frames whatever the frame rate.
                transform.Rotate
                (
                    UnityEngine.Random.Range(-100f * Time.deltaTime, 100f * Time.deltaTime),
                    1000f * Time.deltaTime,
                    UnityEngine.Random.Range(-100f * Time.deltaTime, 100f * Time.deltaTime)
                );
                rotateFrame--;
            }


        }


        /// <summary>
        /// 打砖块时给旋转
        /// </summary>
        /// <param name="frame"></param>
        public void CubeRotateFrame(int frame)
        {
            rotateFrame+=frame;
        }
        public void OnCollisionEnter(Collision other)
        {
            if (other.transform.tag.Equals("Cube"))
            {
                // Only hits against a Cube-tagged object can give the upward hop.
                float speed=rigidbody.velocity.magnitude;

                if (speed>0.5f)
                {
                    // Inside this branch speed is above 0.5, so the clamp yields 0.5 and the
                    // upward force is mass times 5; a cube of mass 0.1 gets 0.5.
                    speed=speed<0.5f?speed:0.5f;
                    rigidbody.AddForce(Vector3.up*speed*rigidbody.mass*10);

                }


            }
            // Runs for every collision, tagged or not; the sound plays only after the cube has
            // moved more than 1.5 units since it last played, so a resting pile does not replay
            // it.
            if((lastPosition-transform.position).magnitude>1.5f)
            {
                //碰撞音效
                ManagerMediator.AudioManager.PlayAudio(AudioId.BrickCollision, true);
                lastPosition = transform.position;
            }
            // Integer Random.Range excludes the upper bound, so each axis gets a torque from -10
            // to 9 on every collision.
            rigidbody.AddTorque
            (
                new Vector3
                (
                    UnityEngine.Random.Range(-10, 10),
                    UnityEngine.Random.Range(-10, 10),
                    UnityEngine.Random.Range(-10, 10)
                )
            );
        }

        private void OnTriggerStay(Collider other)
        {
            // The trigger collider sits on a child, so the BrickCube is looked up on the other
            // collider's parent.
            if (other.tag == "Cube" && other.transform.parent.GetComponent<BrickCube>()!=null)
            {

                // A hammer that was created on the ground pushes every rigidbody within 6 units
                // away from itself and then removes itself. It never merges. isDestroyed keeps
                // DestroyHammer from destroying it a second time.
                if (isHammer && transform.GetComponent<BrickCube>().freedom)
                {

                    // The sphere also finds this hammer's own colliders; each found collider whose
                    // object has a Rigidbody gets an impulse of 2 from the hammer's position with
                    // radius 10, and that object needs a child named Box.
                    Collider[] colliders = Physics.OverlapSphere(transform.position, 6.0f);
                    foreach (Collider nearbyObject in colliders)
                    {
                        if (nearbyObject.GetComponent<Rigidbody>())
                        {
                            // The other body's Box scale times 2.8 is passed as the
                            // upwardsModifier, so larger cubes are pushed more steeply upward: a
                            // Box scale of 2 gives 5.6.
                            float boxSize = nearbyObject.transform.Find("Box").localScale.x * 2.8f;
                            nearbyObject.GetComponent<Rigidbody>().AddExplosionForce(2f, transform.position, 10, boxSize, ForceMode.Impulse);

                        }
                    }

                    isDestroyed = true;

                    Destroy(transform.gameObject);
                    return;
                }

                // Merges happen for equal levels or whenever this cube is colorful, red-packet
                // cubes included; OnTriggerStay repeats each physics step the triggers overlap and
                // both cubes of a pair receive it, and CubeTogether always gets this cube first
                // and the other cube second.
                if (other.transform.parent.GetComponent<BrickCube>().level == level || isColorfull)
                {
                    brickManager.CubeTogether(transform, other.transform.parent);
                }
            }
        }
        /// <summary>
        /// 锤子销毁
        /// </summary>
        /// <returns></returns>
        public IEnumerator DestroyHammer()
        {
            // A hammer that has not exploded within 0.8 s is removed here. isDestroyed stops a
            // second Destroy when it already went in OnTriggerStay.
            yield return new WaitForSeconds(0.8f);
            if (isHammer && !isDestroyed)
            {
                Destroy(transform.gameObject);
            }
        }

        public void SetCube(BrickManager manager, int level, int number, bool isStatic = false)
        {
            // level drives mass and size, while number alone drives the label text and skin.
            this.level = level;
            this.number = number;
            // 质量
            float massRatio = (0.1f) * (1 + (level - 1) * 0.2f);

            // Mass and size grow by 20 percent of their level 1 value per level: level 1 gives
            // mass 0.1 and scale 1, level 6 gives mass 0.2 and scale 2.
            float maxScale = (1 + (level - 1) * 0.2F);

            // Mass is set on the Rigidbody of Box's parent.
            Box.parent.GetComponent<Rigidbody>().mass = massRatio;
            brickManager = manager;
            // Runs after number is assigned, because ResetCubeSkin picks the material and color
            // from number.
            ResetCubeSkin(Singleton<BrickModel>.Instance.SelectBall);


            // Static cubes take their final size at once; others play the pop-in tween.
            if (isStatic)
            {
                Box.localScale = Vector3.one * maxScale;
            }
            else
            {
                // Five 0.15 s tweens start at 0, 0.15, 0.3, 0.45 and 0.6 s and go to 0.7, 1.3,
                // 0.7, 1.3 and 1 times maxScale, so the cube wobbles and settles at maxScale after
                // 0.75 s; the other Set methods repeat this pattern.
                Box.DOScale(Vector3.one * maxScale * 0.7f, 0.15f).SetEase(Ease.OutQuad);

                Box.DOScale(Vector3.one * maxScale * 1.3f, 0.15f).SetEase(Ease.OutQuad).SetDelay(0.15f);
                Box.DOScale(Vector3.one * maxScale * 0.7f, 0.15f).SetEase(Ease.OutQuad).SetDelay(0.3f);
                Box.DOScale(Vector3.one * maxScale * 1.3f, 0.15f).SetEase(Ease.OutQuad).SetDelay(0.45f);
                Box.DOScale(Vector3.one * maxScale * 1f, 0.15f).SetEase(Ease.OutQuad).SetDelay(0.6f);
            }



            // 数字显示传值
            TextMeshPro[] labels = GetComponentsInChildren<TextMeshPro>();
            // Every TextMeshPro under the cube gets the same text.
            for (int i = 0; i < labels.Length; i++)
            {
                string label = "";
                // Numbers 1 and 2 are handled outside the cycle; a number of 0 or below gives a
                // negative remainder, hits both default cases and leaves the label empty.
                if (number == 1)
                {
                    label = "2";
                }
                else if (number == 2)
                {
                    label = "4";
                }
                else
                {
                    // Values of 3 and up cycle through ten labels per suffix step. Example: number
                    // 13 gives (13-2)/10 = 1 and (13-2)%10 = 1, so "8k". Number 12 gives remainder
                    // 0 and suffixIndex 1, then case 0 lowers suffixIndex to 0, so "4096" with no
                    // suffix.
                    int suffixIndex = (number - 2) / 10;
                    int valueIndex = (number - 2) % 10;

                    string valueLabel = "";
                    string suffix = "";

                    switch (valueIndex)
                    {
                        case 0:
                            valueLabel = "4096";
                            suffixIndex = suffixIndex - 1;
                            break;
                        case 1:
                            valueLabel = "8";
                            break;
                        case 2:
                            valueLabel = "16";
                            break;
                        case 3:
                            valueLabel = "32";
                            break;
                        case 4:
                            valueLabel = "64";
                            break;
                        case 5:
                            valueLabel = "128";
                            break;
                        case 6:
                            valueLabel = "256";
                            break;
                        case 7:
                            valueLabel = "512";
                            break;
                        case 8:
                            valueLabel = "1024";
                            break;
                        case 9:
                            valueLabel = "2048";
                            break;
                        default:
                            valueLabel = "";
                            break;

                    }
                    // Each further step of ten numbers adds one suffix level: number 22 gives
                    // suffixIndex 2, lowered to 1 by case 0, so "4096k", and number 23 gives "8m".
                    switch (suffixIndex)
                    {
                        case 0:
                            suffix = "";
                            break;
                        case 1:
                            suffix = "k";
                            break;
                        case 2:
                            suffix = "m";
                            break;
                        case 3:
                            suffix = "g";
                            break;
                        case 4:
                            suffix = "t";
                            break;
                        case 5:
                            suffix = "p";
                            break;
                        case 6:
                            suffix = "e";
                            break;
                        default:
                            // Beyond "e" the letter comes from this string with index
                            // (suffixIndex - 6) modulo its length, so suffixIndex 7 takes the
                            // second character and the letters repeat once the string runs out.
                            if (suffixIndex > 6)
                            {
                                string suffixLetters = "siondulcqajbfhrvxwzy";
                                int index = (suffixIndex - 6) % (suffixLetters.Length);
                                suffix = suffixLetters[index] + "";
                            }
                            break;
                    }
                    label = valueLabel + suffix;
                }

                labels[i].SetText(label);


            }

        }

        /// <summary>
        /// White with zero alpha; the special-cube Set methods apply it to Box's material before
        /// the skin load replaces that material.
        /// </summary>
        private Color noColor = new Color(1f, 1f, 1f, 0);
        // 黄 #ffb70a #ffb70a 红 #ff230b 橙out #ff7408 gay #bd76ff 紫 #5f8bf8 #9d73ff 绿 #84d71f 蓝 #03dffd
        Color[] cubeColors =
        {
            new Color(1f, 0.72f, 0.04f) ,
            new Color(0.52f, 0.84f, 0.12f) ,
            new Color(0.02f, 0.87f, 0.99f) ,
            new Color(0.37f, 0.54f, 0.97f) ,
            new Color(0.74f, 0.45f, 1f) ,
            new Color(1f, 0.33f, 0.66f) ,
            new Color(0.02f, 0.97f, 0.58f) ,
            new Color(1f, 1f, 0.08f) ,
            new Color(1f, 0.44f, 0.03f) ,
            new Color(1f, 0.1f, 0.01f)
        };

        /// <summary>
        /// 锤子生成出来的块是无色的
        /// </summary>
        public void SetHammerCube(BrickManager manager)
        {
            // Hammer cubes get mass 5, level 0, scale 2 and no label; isHammer is set before
            // ResetCubeSkin so the hammer material is chosen.
            float massRatio = 5f;
            level = 0;
            isHammer = true;
            Box.parent.GetComponent<Rigidbody>().mass = massRatio;
            brickManager = manager;
            Box.GetComponent<MeshRenderer>().material.SetColor("_Color", noColor);
            float maxScale = 2;


            Box.DOScale(Vector3.one * maxScale * 0.7f, 0.15f).SetEase(Ease.OutQuad);

            Box.DOScale(Vector3.one * maxScale * 1.3f, 0.15f).SetEase(Ease.OutQuad).SetDelay(0.15f);
            Box.DOScale(Vector3.one * maxScale * 0.7f, 0.15f).SetEase(Ease.OutQuad).SetDelay(0.3f);
            Box.DOScale(Vector3.one * maxScale * 1.3f, 0.15f).SetEase(Ease.OutQuad).SetDelay(0.45f);
            Box.DOScale(Vector3.one * maxScale * 1f, 0.15f).SetEase(Ease.OutQuad).SetDelay(0.6f);


            // 数字显示传值
            TextMeshPro[] labels = GetComponentsInChildren<TextMeshPro>();
            for (int i = 0; i < labels.Length; i++)
            {
                labels[i].SetText(null);
            }

            ResetCubeSkin(Singleton<BrickModel>.Instance.SelectBall);
        }

        public void SetColorFullCube(BrickManager manager)
        {
            // At mass 50 it outweighs a level 1 cube of mass 0.1 by 500 times; isColorfull makes
            // it merge with any level and take the ColorFullCube material.
            float massRatio = 50f;
            isColorfull = true;
            Box.parent.GetComponent<Rigidbody>().mass = massRatio;
            brickManager = manager;
            Box.GetComponent<MeshRenderer>().material.SetColor("_Color", noColor);
            float maxScale = 1.4f;

            Box.DOScale(Vector3.one * maxScale * 0.7f, 0.15f).SetEase(Ease.OutQuad);

            Box.DOScale(Vector3.one * maxScale * 1.3f, 0.15f).SetEase(Ease.OutQuad).SetDelay(0.15f);
            Box.DOScale(Vector3.one * maxScale * 0.7f, 0.15f).SetEase(Ease.OutQuad).SetDelay(0.3f);
            Box.DOScale(Vector3.one * maxScale * 1.3f, 0.15f).SetEase(Ease.OutQuad).SetDelay(0.45f);
            Box.DOScale(Vector3.one * maxScale * 1f, 0.15f).SetEase(Ease.OutQuad).SetDelay(0.6f);

            // 数字显示传值
            TextMeshPro[] labels = GetComponentsInChildren<TextMeshPro>();
            for (int i = 0; i < labels.Length; i++)
            {
                labels[i].SetText(null);
            }

            ResetCubeSkin(Singleton<BrickModel>.Instance.SelectBall);
        }
        /// <summary>
        /// 特殊块生产
        /// </summary>
        public void SetRedPacketCube(BrickManager manager)
        {
            // Mass is left as it was; isColorfull makes it merge with any level and get the
            // ColorFullCube material even before the prefab has loaded.
            isColorfull = true;
            brickManager = manager;
            Box.GetComponent<MeshRenderer>().material.SetColor("_Color", noColor);
            float maxScale = 1.4f;

            Box.DOScale(Vector3.one * maxScale * 0.7f, 0.15f).SetEase(Ease.OutQuad);

            Box.DOScale(Vector3.one * maxScale * 1.3f, 0.15f).SetEase(Ease.OutQuad).SetDelay(0.15f);
            Box.DOScale(Vector3.one * maxScale * 0.7f, 0.15f).SetEase(Ease.OutQuad).SetDelay(0.3f);
            Box.DOScale(Vector3.one * maxScale * 1.3f, 0.15f).SetEase(Ease.OutQuad).SetDelay(0.45f);
            Box.DOScale(Vector3.one * maxScale * 1f, 0.15f).SetEase(Ease.OutQuad).SetDelay(0.6f);

            // 数字显示传值
            TextMeshPro[] labels = GetComponentsInChildren<TextMeshPro>();
            for (int i = 0; i < labels.Length; i++)
            {
                labels[i].SetText(null);
            }

            ResetCubeSkin(Singleton<BrickModel>.Instance.SelectBall);
            // The red-packet prefab loads under this transform; isRedPacketCube turns true only
            // when the load reports success, so until then the cube counts only as colorful.
            RInstancePrefabLoader.Load(PathUtils.BrickPrefabResourcePath + "RedPacketCube", true, transform, (isOK, go) =>
            {
                if (isOK)
                {
                    isRedPacketCube = true;
                }
            });
        }
        private TextMeshPro _textMeshPro;

        /// <summary>
        /// 重置球外观
        /// </summary>
        /// <param name="index"></param>
        public void ResetCubeSkin(int index)
        {
            // Logs the selected skin index; the paths below use the index parameter, not this
            // value.
            print(Singleton<BrickModel>.Instance.SelectBall);
            // Material choice goes in order: colorful or red-packet, then hammer, then by number;
            // each load runs through a callback that replaces Box's material whenever it arrives.
            if (isColorfull || isRedPacketCube)
            {
                RSimpleResourceLoader<RMaterialLoader, Material>.Load(PathUtils.CombinePath(PathUtils.BrickMaterialResourcePath, "Skin" + index + "/ColorFullCube"), (isOK, material) =>
               {
                   Box.transform.GetComponent<MeshRenderer>().material = material;
               });
                return;
            }

            if (isHammer)
            {


                RSimpleResourceLoader<RMaterialLoader, Material>.Load(PathUtils.CombinePath(PathUtils.BrickMaterialResourcePath, "Skin" + index + "/HammerCube"), (isOK, material) =>
                {
                    Box.transform.GetComponent<MeshRenderer>().material = material;
                });
                return;
            }




            // Number 1 has its own color and the BrickCube10 material; every other number uses one
            // of BrickCube0 to BrickCube9 picked by (number - 2) % 10, so numbers 2 and 12 share
            // BrickCube0.
            if (number == 1)
            {
                color = new Color(1f, 0.41f, 0.41f);

                RSimpleResourceLoader<RMaterialLoader, Material>.Load(PathUtils.CombinePath(PathUtils.BrickMaterialResourcePath, "Skin" + index + "/BrickCube10"), (isOK, material) =>
                {
                    Box.transform.GetComponent<MeshRenderer>().material = material;
                });
            }
            else
            {
                // Needs a number of 2 or more, since a smaller one gives a negative remainder
                // outside cubeColors.
                color = cubeColors[(number - 2) % 10];

                RSimpleResourceLoader<RMaterialLoader, Material>.Load(PathUtils.CombinePath(PathUtils.BrickMaterialResourcePath, "Skin" + index + "/BrickCube" + (number-2)%10), (isOK, material) =>
                {
                    Box.transform.GetComponent<MeshRenderer>().material = material;
                });
            }



        }




        private Vector3 m_preVelocity = Vector3.zero;

    }
}
