// CapsuleOpen シーンの代役 (カプセルを開ける): 回すボタンの演出の後, ノーマルかレアのカプセルが揺れて (ノックの SE)
// 開き (開封の SE), 着せ替えと背景が出てカプセルが消える. ネコの名札, 紙の札, キラキラが順に降りてきて,
// 最後に OK ボタンと NEW か LEVEL UP. クリップのイベントは CapsuleToyButton, CapsuleAnimation, CapsuleKirakiraEffect が受ける.
using UnityEngine;
using UnityEngine.UI;
using static Scenes.Build;

namespace Scenes
{
    public static class CapsuleOpen
    {
        public static void Scene()
        {
            var canvas = Canvas("Canvas");
            // 回すボタン: 押すとハンドルが回り, 終わると開くカプセルを動かして消える
            var turn = Button("CapsuleToyOpenButton", canvas, null);
            Text("Message", turn.gameObject, "タップしてカプセルを出そう");
            Add<Animator>(turn.gameObject).AddState("isCapsuleToyOpen", "Turn", Ev(1f, "EndCapsuleToyOpenAnimation"));
            turn.onClick.AddListener(Add<CapsuleToyButton>(turn.gameObject).CapsuleToyOpenButton);

            var capsuleNormal = CapsuleObj("CapsuleNormal");
            var capsuleRare = CapsuleObj("CapsuleRare");
            var nameTag = Hidden(Obj("NekoNameSprite"));
            Add<SpriteRenderer>(nameTag);
            Add<Animator>(nameTag).AddState(null, "Down", 0.5f);
            var paper = Hidden(UI("PaperPlate", canvas));
            Add<Animator>(paper).AddState(null, "Down", 0.5f);
            var levelUp = Hidden(UI("LevelUpEffect", canvas));
            Text("Text", levelUp, "LEVEL UP");
            var ok = Button("OkButton", canvas, null);
            ok.onClick.AddListener(Add<MoveSceneButton>(ok.gameObject, "fadeTime", 0.3f, "moveSceenName", "Main").MoveScene);
            Hidden(ok.gameObject);
            var icon = Hidden(Obj("EquipmentIcon"));
            Add<SpriteRenderer>(icon);

            var kirakira = new GameObject[3];
            for (int i = 0; i < kirakira.Length; i++)
            {
                var glitter = Hidden(Obj("Glitter" + i));
                for (int j = 0; j < 3; j++) Hidden(Obj("Star" + j, glitter));
                Add<GlitterEffect>(glitter);
                kirakira[i] = Hidden(Obj("Kirakira" + i));
                Add<Animator>(kirakira[i]).AddState(null, "Shine", Ev(0.3f, "NextObjectActive"));
                Add<CapsuleKirakiraEffect>(kirakira[i], "nextObject", glitter);
            }

            var nameSprites = new Sprite[GameData.NekoKeys.Length];
            for (int i = 0; i < nameSprites.Length; i++) nameSprites[i] = Sprite.Placeholder("capsule_name_" + GameData.NekoKeys[i]);
            Add<CapsuleOpenSceneManager>(Obj("CapsuleOpenSceneManager"), "capsuleNormal", capsuleNormal, "capsuleRare", capsuleRare,
                "nekoNameSprite", nameTag, "equipmentIcon", icon, "paperPlate", paper, "okButton", ok.gameObject,
                "newEffect", Hidden(Text("NewEffect", canvas, "NEW").gameObject), "levelUpEffect", levelUp,
                "BackGroundCapsureNormal", BackGround("BackGroundCapsureNormal"), "BackGroundCapsureRare", BackGround("BackGroundCapsureRare"),
                "KirakiraEffect", kirakira, "nameSprite", nameSprites, "nekoNameText", Text("NekoNameText", nameTag, ""),
                "equipmentNameText", Text("EquipmentNameText", paper, ""), "nowLevelText", Text("NowLevelText", levelUp, ""),
                "maxLevelText", Text("MaxLevelText", levelUp, ""), "skillText", Text("SkillText", paper, ""));
        }


        static GameObject Hidden(GameObject go) { go.SetActive(false); return go; }

        // カプセル: 2 回ノックして開き (SE と BGM), 着せ替えを出してから消える. 引数は CapsuleAnimation.SE_CATEGORY
        static GameObject CapsuleObj(string name)
        {
            var go = Hidden(Obj(name));
            Add<SpriteRenderer>(go);
            Add<CapsuleAnimation>(go);
            Add<Animator>(go).AddState("isOpen", "Open", Ev(0f, "PlaySEAnimation", 0), Ev(0.5f, "PlaySEAnimation", 0),
                Ev(1f, "PlaySEAnimation", 1), Ev(1f, "PlayBGMAnimation", 1), Ev(1.1f, "SetEquipObject"), Ev(1.5f, "DestroyCapsuleObject"));
            return go;
        }

        static GameObject BackGround(string name)
        {
            var go = Hidden(Obj(name));
            Add<SpriteRenderer>(go);
            Add<Animator>(go).AddState("isAlphaBlend", "AlphaBlend");
            return go;
        }
    }
}
