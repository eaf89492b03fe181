using UnityEngine;
using UnityEngine.Video;

public class VideoManager : MonoBehaviour
{
    [SerializeField]
    VideoPlayer _videoPlayer;

    [SerializeField]
    AudioSource _audioPlayer;

    [SerializeField]
    VideoClip[] _videos;

    public void PlayVideo(int _id)
    {
      // _id must be a valid index into _videos.
      _videoPlayer.clip = _videos[_id];
      _videoPlayer.Play();
    }

}
