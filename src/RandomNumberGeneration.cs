/*
 * Draws the random ids that DataBase writes as RESOURCE_ID and TASK_ID.
 */
using System;

namespace FreeAdminTools_GarreVik
{
    class RandomNumberGeneration
    {
        /// <summary>
        /// Returns a random id from 1 to int.MaxValue - 1. It is always positive, because
        /// insertIntoResourceTable negates a revived id and uses -1 for failure. A clash with a
        /// stored id makes the caller's insert fail on the primary key.
        /// </summary>
        public static int RandomCards()
        {
            return Random.Shared.Next(1, int.MaxValue);
        }
    }
}
