/*
 * Abstract base that gives each derived data class an integer Id, a Guid UniqueId and an integer
 * ObjectType.
 */
using System;

namespace PowerprojectData;

public abstract class BusinessObject
{
    public int Id { get; set; }
    public Guid UniqueId { get; set; }
    public int ObjectType { get; set; }
}
