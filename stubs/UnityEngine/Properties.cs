// エンジンの代役の内部を, シーンの代役・ホスト・テストから使えるようにする
[assembly: System.Runtime.CompilerServices.InternalsVisibleTo("Scenes")]
[assembly: System.Runtime.CompilerServices.InternalsVisibleTo("Host")]
[assembly: System.Runtime.CompilerServices.InternalsVisibleTo("Tests")]
