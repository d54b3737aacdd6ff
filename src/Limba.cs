using System.Collections.Generic;

public enum LanguageCode { EN, FR, RO, DE, IT, RU, ES, AR, ZH }

/// <summary>
/// Menu and HUD texts in nine languages. SwitchLanguage picks the current one and Get returns a key's
/// text in it. Score, HighScore and Lives end in ": " because the HUD appends a number to them.
/// </summary>
public static class Limba
{
    //ordinea cheilor in fiecare rand din tabel
    static readonly string[] chei = { "Play", "SoundOptions", "Credits", "Exit", "Instructions", "Back", "Score", "HighScore", "Lives" };

    static readonly Dictionary<LanguageCode, string[]> texte = new Dictionary<LanguageCode, string[]>
    {
        { LanguageCode.EN, new[] { "Play", "Sound options", "Credits", "Exit", "Instructions", "Back", "Score: ", "High score: ", "Lives: " } },
        { LanguageCode.FR, new[] { "Jouer", "Options du son", "Crédits", "Quitter", "Instructions", "Retour", "Score: ", "Meilleur score: ", "Vies: " } },
        { LanguageCode.RO, new[] { "Joacă", "Opțiuni sunet", "Credite", "Ieșire", "Instrucțiuni", "Înapoi", "Scor: ", "Cel mai mare scor: ", "Vieți: " } },
        { LanguageCode.DE, new[] { "Spielen", "Toneinstellungen", "Mitwirkende", "Beenden", "Anleitung", "Zurück", "Punkte: ", "Höchste Punktzahl: ", "Leben: " } },
        { LanguageCode.IT, new[] { "Gioca", "Opzioni audio", "Riconoscimenti", "Esci", "Istruzioni", "Indietro", "Punteggio: ", "Punteggio massimo: ", "Vite: " } },
        { LanguageCode.RU, new[] { "Играть", "Настройки звука", "Авторы", "Выход", "Инструкции", "Назад", "Счёт: ", "Рекорд: ", "Жизни: " } },
        { LanguageCode.ES, new[] { "Jugar", "Opciones de sonido", "Créditos", "Salir", "Instrucciones", "Atrás", "Puntuación: ", "Mejor puntuación: ", "Vidas: " } },
        { LanguageCode.AR, new[] { "العب", "إعدادات الصوت", "الاعتمادات", "خروج", "التعليمات", "رجوع", "النتيجة: ", "أعلى نتيجة: ", "الأرواح: " } },
        { LanguageCode.ZH, new[] { "开始游戏", "声音设置", "制作人员", "退出", "说明", "返回", "得分: ", "最高分: ", "生命: " } },
    };

    static LanguageCode limbaCurenta = LanguageCode.EN;

    public static void SwitchLanguage(LanguageCode limba)
    {
        limbaCurenta = limba;
    }

    public static string Get(string cheie)
    {
        return texte[limbaCurenta][System.Array.IndexOf(chei, cheie)];
    }
}
