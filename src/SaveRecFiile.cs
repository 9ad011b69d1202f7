using System;
using System.IO;
using UnityEngine;
using System.Collections;
using UnityEngine.Audio;
using System.Collections.Generic;

/// <summary>
/// Writes an AudioClip to disk as 16-bit PCM WAV. A 44-byte header with zero length goes first, the
/// samples follow in chunks, and the header is rewritten with the real size at the end.
/// </summary>
public class SaveRecFiile : MonoBehaviour
{
    /// <summary>
    /// Size of the canonical PCM WAV header. The data chunk starts right after it.
    /// </summary>
    private const int headerSize = 44;
    /// <summary>
    /// Count of floats per chunk (2048). Buffers hold interleaved samples of all channels, not
    /// whole frames.
    /// </summary>
    private const int bufferSize = 1024*2; // выделяем буффер памяти для записи данных 

    	private const string export_filename = "music_maximized";

    public UIButton mSave; 

    public string path=""; // путь к файлу

    public GameObject playb;

    public  GameObject saveDialog_prefab;
    public GameObject dialog_root;
    public GameObject loadProgress_prefab;
    public GameObject saveLocation_prefab;

	private Int32 pintOutputRate = 0; // частота аудиозаписи
	private UInt16 pintChannels = 2; // каналы аудиозаписи

	private FileStream fileStream; // запись в файл

    private static Dictionary<string, int> df = new Dictionary<string, int>{
        { "sample_rates", 44100 }
    };

    private UILoadingProgress progress_dialog;

    private UITextPopup saveLocationPopup;

    /// <summary>
    /// Creates the progress dialog under dialog_root. When saveLocation_prefab is set, cancelling
    /// the dialog opens a popup with the save path. The lambda captures the path argument, not the
    /// field.
    /// </summary>
    private void ShowLoadProgressPopup(string path)
    {
        progress_dialog = (NGUITools.AddChild(dialog_root, loadProgress_prefab)).GetComponent<UILoadingProgress>();

        if (saveLocation_prefab){
            EventDelegate.Add (progress_dialog.onCancel, ()=>{
                saveLocationPopup = (NGUITools.AddChild(dialog_root, saveLocation_prefab)).GetComponent<UITextPopup>();
                saveLocationPopup.SetMessage(path);
            });
        }
    }

    /// <summary>
    /// The name is fixed, so every export lands on the same NewTrack.wav in the music folder.
    /// FileMode.Create replaces an existing file.
    /// </summary>
    public void SaveCurrentTrack(AudioClip clip)
    {
        path = SearchRootPath() + CorrecTrackName("NewTrack") + ".wav";

        Debug.Log(path);
        SaveAudioClip(clip, path);
    }

    /// <summary>
    /// Tries up to three URL forms of the path in turn. If all of them fail, the error is logged
    /// and nothing is saved.
    /// </summary>
    IEnumerator LoadAudioClipNotStreamedAndStartSaving(string original_path,string save_path){
        WWW www = new WWW("file: //"+ original_path);
        yield return www;
        if (www.error!=null){
            Debug.Log(www.error);
            www = new WWW("file://"+ original_path);
            yield return www;
                if (www.error!=null){
                    Debug.Log(www.error);
                    www = new WWW("file:///"+ original_path);
                    yield return www;
                        if (www.error!=null){
                            Debug.Log(www.error);
                        }
                }
        }

        AudioType type;
        // The text after the last dot picks the decoder. Anything other than lowercase "mp3" or
        // "wav" becomes UNKNOWN. With no dot, LastIndexOf gives -1, so the whole path is compared.
        switch (original_path.Substring(original_path.LastIndexOf(".") + 1))
        {
            case "mp3":
                type = AudioType.MPEG;
                break;
            
            case "wav":
                type = AudioType.WAV;
                break;
            
            default:
                type = AudioType.UNKNOWN;
                break;
        }
        
        if (www.error==null){
            AudioClip clip = www.GetAudioClip(false, false, type);
          
            while (www.progress < 1.0f )
            {
                // а) Подождать пока аудиофайл загрузится
                if (((int)(www.progress*1000))%10 == 0){
                    yield return null;
                }
            }
          
            // Waits frames until the clip is decoded, so that GetData later reads real samples.
            while (!clip.isReadyToPlay)
            {
                yield return null;
            }
          
            // б) после того как загрузится, начинать менять сэмплы

            if (progress_dialog) progress_dialog.SetMessage("Start saving");

            SaveAudioClip(clip, save_path);
        } else {
            Debug.Log(www.error);
        }
    }
    private void SaveAudioClip(AudioClip clip, string path)
    {
        StartCoroutine(SaveAudioFileRoutine(clip, path));
    }

    /// <summary>
    /// Runs as a coroutine so that long clips are written across several frames.
    /// </summary>
    private IEnumerator SaveAudioFileRoutine(AudioClip clip, string path)
    {
        Debug.Log ("Export to wav started: " + path);

        // The header's sample rate and channels come from the clip, so they must be set before the
        // first WriteHeader.
        pintOutputRate = clip.frequency;
        pintChannels = (UInt16)clip.channels;

        // создаем поток
        try
        {
            fileStream = new FileStream(path, FileMode.Create);
            // записываем заголовок 44 байта
            WriteHeader(0);
        }
        catch (Exception e) when (e is IOException || e is UnauthorizedAccessException)
        {
            Debug.LogException(e);
            // Nothing is saved: the cleared path tells the caller so.
            this.path = "";
            yield break;
        }

         // записываем данные клипа

        int position = 0; // текущая позиция
        // Total interleaved floats. For example, 10 s of stereo at 44100 Hz is 441000 * 2 =
        // 882000.
        int total = clip.samples * clip.channels; // всего элементов в записи

        // помещаем данные клипа в буфер и записываем, пока не обработаем все данные клипа
        while (position < total)
        {
            float[] buffer;
            
            // помещаем данные клипа в буфер

            if (position > total - bufferSize)
            {
                buffer = new float[total - position];
            }
            else
            {
                buffer = new float[bufferSize];
            }

            // помещаем семплы клипа в буфер, начиная с позиции position
            clip.GetData(buffer, position / clip.channels);

            // по завершению - конвертируем в байты , записываем в поток, очищаем буфер
            ConvertAndWrite(buffer);

            // переходим к новой позиции
            position += bufferSize;

            // Progress is shown as chunks done over total chunks, both rounded down by integer
            // division.
            if (progress_dialog) progress_dialog.SetMessage((position/bufferSize)+"/"+(total/bufferSize)+"ali");

            // каждый 40й кадр - делаем паузу 
            if (position % (bufferSize*40) == 0){
                yield return null;
            }
        }

        // когда обработали все элементы - заново записываем хэдер,указывая в нем размер
        var length = fileStream.Length;
        fileStream.Position = 0;
        WriteHeader(length);

        // закрываем поток
        if (fileStream != null) {
            fileStream.Close();
        }

        if (progress_dialog) progress_dialog.Close();

        Debug.Log("Export to wav completed!");

        yield return null;
    }

    //конвертируем элементы клипа в короткие,записываем в биты и записываем в поток
    private void ConvertAndWrite(float[] dataSource)
    {

        // Each float is scaled by 32767 and truncated, so 0.5 becomes 16383 and -1.0 becomes
        // -32767. Values outside [-1, 1] wrap in the unchecked cast to short.
        Int16[] intData = new Int16[dataSource.Length];
        Byte[] bytesData = new Byte[dataSource.Length * 2];
        Int32 rescaleFactor = 32767; 

        for (int i = 0; i < dataSource.Length; i++)
        {
            intData[i] = (short)(dataSource[i] * rescaleFactor);
            Byte[] byteArr = BitConverter.GetBytes(intData[i]);
            byteArr.CopyTo(bytesData, i * 2);
        }

        fileStream.Write(bytesData, 0, bytesData.Length);
    }


    // записать заголовок
     
    private void WriteHeader(Int64 length = 0)
    {
        // Seeking to 0 lets the same routine write the placeholder and then overwrite it. Each
        // field must keep its width of 4 or 2 bytes to stay at its RIFF offset.
        fileStream.Seek(0, SeekOrigin.Begin);

        // "RIFF"
        Byte[] riff = System.Text.Encoding.UTF8.GetBytes("RIFF");
        fileStream.Write(riff, 0, 4);


        // chunkSize = (всего данных*2+36 байт)
        Byte[] chunkSize = BitConverter.GetBytes(length - 8);
        fileStream.Write(chunkSize, 0, 4);

        // Байты представляющие последовательность символов "WAVE".
        Byte[] wave = System.Text.Encoding.UTF8.GetBytes("WAVE");
        fileStream.Write(wave, 0, 4);

        // Байты представляющие последовательность символов "fmt_". Размер - 4.
        Byte[] fmt = System.Text.Encoding.UTF8.GetBytes("fmt ");
        fileStream.Write(fmt, 0, 4);

        Byte[] subChunk1 = BitConverter.GetBytes(16); // Количество байт в оставшейся части подцепочки, начиная со следующего поля. Для PCM равно 16.
        fileStream.Write(subChunk1, 0, 4);

        UInt16 one = 1;

        Byte[] audioFormat = BitConverter.GetBytes(one); // Аудио формат. Для PCM (показывает, что нет сжатия) = 1.
        fileStream.Write(audioFormat, 0, 2);

        // The clip's channel count. byteRate and blockAlign below follow it.
        Byte[] numChannels = BitConverter.GetBytes(pintChannels); // Количество аудио каналов.
        fileStream.Write(numChannels, 0, 2);

        Byte[] sampleRate = BitConverter.GetBytes(pintOutputRate); // Частота дискретизации аудио.
        fileStream.Write(sampleRate, 0, 4);

        // Channels × 2 bytes per sample, so stereo at 44100 Hz gives 176400.
        Byte[] byteRate = BitConverter.GetBytes(pintOutputRate * pintChannels * 2); // Количество потоковых байт в секунду.
        fileStream.Write(byteRate, 0, 4);

        UInt16 blockAlign = (ushort)(pintChannels * 2); // Количество байт для одного отсчета, включая все каналы.
        Byte[] blockAlignBytes = BitConverter.GetBytes(blockAlign);
        fileStream.Write(blockAlignBytes, 0, 2);

        UInt16 bitsPerSample = 16; // сколько битов в каждом сэмпле выделяется под песню - всегда 16 

        Byte[] bitsPerSampleBytes = BitConverter.GetBytes(bitsPerSample);
        fileStream.Write(bitsPerSampleBytes, 0, 2);

        //"data"
        Byte[] datastring = System.Text.Encoding.UTF8.GetBytes("data");
        fileStream.Write(datastring, 0, 4);

        // всего байт в песне
        Byte[] subChunk2 = BitConverter.GetBytes(length - headerSize);
        fileStream.Write(subChunk2, 0, 4);
    }


    /// <summary>
    /// Estimates from the clip on this object's AudioSource as samples × channels × 2 bytes /
    /// 1048576. For example, 60 s of stereo at 44100 Hz gives about 10.1 MB.
    /// </summary>
    public float GetEstimatedWavSizeMB(AudioClip clip)
    {
        return this.GetComponent<AudioSource>().clip.samples * this.GetComponent<AudioSource>().clip.channels * 2 / 1024f / 1024f ;
    }

    // методы для создания пути

    string SearchRootPath()
    {
        // The trailing slash is required because the file name is appended directly.
        string root_path = "/sdcard/Music/";

        return root_path;
    }

    /// <summary>
    /// Removes characters not allowed in file names and turns spaces into underscores, so "My
    /// Track?" becomes "My_Track".
    /// </summary>
    string CorrecTrackName(string name)
    {
        System.Text.RegularExpressions.Regex regex1 = new System.Text.RegularExpressions.Regex(@"[\\/:*?!""<>|]");
        name = regex1.Replace(name, string.Empty);

        System.Text.RegularExpressions.Regex regex2 = new System.Text.RegularExpressions.Regex(@" ");
        return regex2.Replace(name, @"_");
    }
}
