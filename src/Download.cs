/*
 * Downloads a pack's zip from pack.Url in a coroutine, saves it under the persistent data path,
 * extracts it into a folder named after pack.Cuaderno and deletes the zip. It then fetches a
 * version number and records it with DBManager. Update copies the request's progress into
 * DownloadProgress. The downloading, downloaded, downloadError and unziped flags expose the state
 * of each step to callers.
 */
using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

public class Download : MonoBehaviour {
    public WWW fileDownload;
    private int numFiles = 1;
    public ItemDescargableScript pack;
    public float DownloadProgress = 0;
    private int currentIndexFileDownloading = -1;
    private int[] progress = new int[1];
    private int[] progress2 = new int[1];
    public bool downloading = false;
    public bool downloaded = false;
    public bool downloadError = false;
    public bool unziped = false;

    // Update is called once per frame
    void Update() {
        if (downloading == true) {
            DownloadProgress = fileDownload.progress;
        }

        // Checked after the progress copy, so -1 wins in the same frame and marks failure for
        // anyone reading DownloadProgress.
        if (downloadError == true || fileDownload.error != null) {
            DownloadProgress = -1;
        }
    }

    public void startDownload() {
        StartCoroutine(beginDownload());
        // Keeps this object, and so the running coroutine, alive across scene loads.
        DontDestroyOnLoad(this);
    }

    IEnumerator beginDownload() {
        downloading = true;
        Debug.Log("Empezamos la descarga de los cuadernos: " + pack.Cuaderno);
        // Starts at -1, so the first download makes it 0.
        currentIndexFileDownloading++;
        Debug.Log("DESCARGANDO FICHERO :" + pack.Url);
        fileDownload = new WWW(pack.Url);
        // Registered before the yield, so the manager sees the item while the request is still in
        // flight.
        DownloadsManager.Instance.AddItem(this);
        yield return fileDownload;
        if (fileDownload.error != null) {
            Debug.Log("*********ERROR AL DESCARGAR ===============================> " + fileDownload.error.ToString());
            downloading = false;
            downloadError = true;
            GameState.Instance.HasInternet = false;
        } else {
            Debug.Log("FICHERO DESCARGADO DESDE :" + pack.Url);
            string savePath = Application.persistentDataPath + "/";
            string fileOrigin = Path.Combine(savePath, pack.Cuaderno + ".zip");
            // FileMode.Create overwrites any zip left with the same name.
            FileStream cache = new System.IO.FileStream(fileOrigin, System.IO.FileMode.Create);
            cache.Write(fileDownload.bytes, 0, fileDownload.bytes.Length);
            cache.Close();
            Debug.Log("Cache saved: " + fileOrigin);

            string fileDest = Application.persistentDataPath + "/" + pack.Cuaderno;
            Zipit.ExtractZipFile(fileOrigin, string.Empty, fileDest);
            // After extraction only the folder remains.
            File.Delete(fileOrigin);
            unziped = true;

            string response = string.Empty;
            WWW wwwVersion = new WWW("https://books-data.example/Preludi/" + GameState.Instance.ActiveUserLanguaje + "/Book" + GameState.Instance.ActiveUserAge + ".json");
            // The coroutine waits for the version request without holding up the frame.
            yield return wwwVersion;

            //saco los datos del cuaderno en cuestion.
            DBManager dbaux = new DBManager();

            if (wwwVersion.error == null) {
                response = wwwVersion.text;
            } else {
                // A failed version request stores "0", so the pack is recorded with version 0;
                // int.Parse below throws if a successful response is not a plain integer.
                response = "0";
            }
            //guardamos las preferencias de descarga del libro.
            Debug.Log("@@@@@@@@@@@@@@@@@@@@@@@@@  VERSION DEL DESCARGADO  " + response + ", pack.Cuaderno: " + pack.Cuaderno);
            dbaux.cuadernoDescargado(pack.Cuaderno, int.Parse(response));
        }

        downloaded = true;
        downloading = false;
        // The flags are set first so holders of this reference see the final state; Destroy
        // removes only this component, not its GameObject.
        Destroy(this);
        yield return 0;
    }

    void OnDestroy() {}
}
