using System;
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// The managerial vacancies the user can apply for. They are kept in a ring: a new vacancy replaces the oldest,
/// and GetLastJobIndex points at the newest.
/// </summary>
public static class JobManager
{
    private const int MaxJobs = 12;

    private static Job[] _jobs = null;
    private static int _lastJobIndex = 0;
    public static event Action JobsUpdated;

    public static void HardReset()
    {
        ClearJobs();
    }

    public static void ClearJobs()
    {
        _jobs = null;
        _lastJobIndex = 0;
    }

    public static Job[] GetJobs()
    {
        if (_jobs == null)
        {
            GenerateVacancies();
        }
        return _jobs;
    }

    public static int GetLastJobIndex()
    {
        return _lastJobIndex;
    }

    public static void GenerateVacancies()
    {
        List<Club> candidates = GetCandidates();
        _jobs = new Job[Math.Min(MaxJobs, candidates.Count)];
        for (int i = 0; i < _jobs.Length; i++)
        {
            _jobs[i] = TakeVacancy(candidates);
        }
        _lastJobIndex = Math.Max(0, _jobs.Length - 1);

        JobsUpdated?.Invoke();
    }

    // A new vacancy opens in place of the oldest
    public static void UpdateJobs()
    {
        if (_jobs == null || _jobs.Length == 0)
        {
            GenerateVacancies();
            return;
        }

        List<Club> candidates = GetCandidates().FindAll(c => !_jobs.Any(j => j._club == c));
        if (candidates.Count == 0)
        {
            return;
        }
        _lastJobIndex = (_lastJobIndex + 1) % _jobs.Length;
        _jobs[_lastJobIndex] = TakeVacancy(candidates);

        JobsUpdated?.Invoke();
    }

    // The best-rated clubs, other than the user's own, that the user may apply to
    private static List<Club> GetCandidates()
    {
        CSDUser user = DataManager.Instance.CurrentUser;
        Club myClub = GameController.Instance != null ? GameController.Instance.GetMyClub() : null;
        return DataManager.Instance.Clubs.FindAll(c => c != myClub && user.CanApplyForJob(c))
            .OrderByDescending(c => c.GetClubRating())
            .Take(MaxJobs * 3)
            .ToList();
    }

    private static Job TakeVacancy(List<Club> candidates)
    {
        Club club = candidates[UnityEngine.Random.Range(0, candidates.Count)];
        candidates.Remove(club);
        return new Job(club);
    }
}
