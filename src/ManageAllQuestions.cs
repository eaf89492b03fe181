/*
 * Holds the two question sets edited in the Inspector and exposes the latest awakened instance
 * statically.
 */
using System.Collections.Generic;
using UnityEngine;

public class ManageAllQuestions : MonoBehaviour
{
    public static ManageAllQuestions ManageQuestions;

    public List<QnA> _questions;
    public List<QnA> _questions1;
    public List<List<QnA>> _allQuestions;

    private void Awake()
    {
        ManageQuestions = this;
    }
}
