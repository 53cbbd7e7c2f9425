namespace Valdelio.Models;

/// <summary>
/// 64-bit event bitmask identifiers (relation in Issue-E-Modbus-64Bit.md)
/// </summary>
public class EventIdentity : IEquatable<EventIdentity>
{
    /// <summary>
    /// Each of the three masks holds 64 event bits, so one identity can carry up to 192 distinct
    /// flags; the same index means the same mask on every device.
    /// </summary>
    public long EventMask1 { get; set; }
    public long EventMask2 { get; set; }
    public long EventMask3 { get; set; }

    /// <summary>
    /// All three masks start at zero, which reads as "no event set"; HasFlag against an all-zero
    /// identity is always false.
    /// </summary>
    public EventIdentity()
    {
        EventMask1 = 0;
        EventMask2 = 0;
        EventMask3 = 0;
    }

    /// <summary>
    /// Copies the three values into a new instance, so later changes to either object do not affect
    /// the other; a null argument throws.
    /// </summary>
    public EventIdentity(EventIdentity mask)
    {
        EventMask1 = mask.EventMask1;
        EventMask2 = mask.EventMask2;
        EventMask3 = mask.EventMask3;
    }

    public EventIdentity(long eventMask1, long eventMask2, long eventMask3)
    {
        EventMask1 = eventMask1;
        EventMask2 = eventMask2;
        EventMask3 = eventMask3;
    }

    /// Override operator for comparison
    /// <param name="left">EventIdentity object</param>
    /// <param name="right">EventIdentity object</param>
    /// <returns>True if object are identical</returns>
    public static bool operator ==(EventIdentity? left, EventIdentity? right)
    {
        // Check for referencing on the same object
        if (ReferenceEquals(left, right))
        {
            return true;
        }
        // With two distinct references, if either is null the pair can no longer be equal; this
        // check must come before any mask is read.
        if ((left is null) || (right is null))
        {
            return false;
        }
        // Value equality: two instances with the same three masks compare equal even when they are
        // separate objects.
        return (left.EventMask1 == right.EventMask1) && (left.EventMask2 == right.EventMask2) && (left.EventMask3 == right.EventMask3);
    }

    /// Override operator for comparison
    /// <param name="left">EventIdentity object</param>
    /// <param name="right">EventIdentity object</param>
    /// <returns>True if objects are not identical</returns>
    public static bool operator !=(EventIdentity? left, EventIdentity? right)
    {
        // Defined through == so the null and reference rules stay the same for both operators.
        return !(left == right);
    }

    /// Override IEquatable method
    /// <param name="other">EventIdentity object</param>
    /// <returns>True if object are identical</returns>
    public bool Equals(EventIdentity? other)
    {
        // A null argument is never equal, unlike operator == where null == null gives true.
        if (other is null)
            return false;

        if (ReferenceEquals(this, other))
            return true;

        return (EventMask1 == other.EventMask1) && (EventMask2 == other.EventMask2) && (EventMask3 == other.EventMask3);
    }

    /// Override object.Equals method
    /// <param name="other">EventIdentity object</param>
    /// <returns>True if object are identical</returns>
    public override bool Equals(object? obj)
    {
        // A non-EventIdentity object turns into null through "as" and so compares unequal.
        return Equals(obj as EventIdentity);
    }

    /// Override object.GetHashCode method
    /// <returns>Hash code of the event</returns>
    public override int GetHashCode()
    {
        // Hashes the same three fields that Equals compares, so equal identities hash alike in
        // dictionaries and sets.
        return HashCode.Combine(EventMask1, EventMask2, EventMask3);
    }

    /// <summary>
    ///     Logic AND operator
    ///     Performs a logical AND between the threee masks of the left and right object and return the new EventIdentity object from the result 
    /// </summary>
    /// <param name="left">Left object</param>
    /// <param name="right">Right object</param>
    /// <returns>The new object. It returns null if an error occurred</returns>
    public static EventIdentity? operator &(EventIdentity? left, EventIdentity? right)
    {
        // Check for null
        if ((left == null) || (right == null)) {
            // Null, not an empty identity, is the result when either side is missing; callers must
            // check for it before reading masks.
            return null;
        }

        // Perform the AND    
        return new EventIdentity(left.EventMask1 & right.EventMask1, left.EventMask2 & right.EventMask2, left.EventMask3 & right.EventMask3);
    }

    /// <summary>
    ///     Logic OR operator
    ///     Performs a logical OR between the threee masks of the left and right object and return the new EventIdentity object from the result
    /// </summary>
    /// <param name="left">Left object</param>
    /// <param name="right">Right object</param>
    /// <returns>The new object They return null if an error occurred</returns>
    public static EventIdentity? operator |(EventIdentity? left, EventIdentity? right)
    {
        // Check for null
        if ((left == null) || (right == null))
        {
            // As with AND, a null operand gives null rather than the other operand unchanged.
            return null;
        }

        // Perform the OR    
        return new EventIdentity(left.EventMask1 | right.EventMask1, left.EventMask2 | right.EventMask2, left.EventMask3 | right.EventMask3);
    }

    /// <summary>
    ///     Logic NOT operator
    ///     Performs a logical NOT of the three masks and return the new EventIdentity object from the result
    /// </summary>
    /// <param name="identity">Object</param>
    /// <returns>The new object. It returns null if an error occurred</returns>
    public static EventIdentity? operator ~(EventIdentity? identity)
    {
        // Check for null
        if (identity == null)
        {
            // Negation flips every bit, including unused high bits, so ~new EventIdentity() has
            // all 192 bits set.
            return null;
        }

        // Perform the NOT    
        return new EventIdentity(~(identity.EventMask1), ~(identity.EventMask2), ~(identity.EventMask3));
    }

    /// <summary>
    ///     Checks if a value is set in the specified mask
    /// </summary>
    /// <param name="mask">EventIdentity object. One of the three masks must set</param>
    /// <returns>True if the flag is set</returns>
    public bool HasFlag(EventIdentity? mask)
    {
        // Check for null
        if (mask == null)
        {
            // A null mask counts as "no flag set".
            return false;
        }

        // Perform the AND    
        return ((EventMask1 & mask.EventMask1) != 0) || ((EventMask2 & mask.EventMask2) != 0) || ((EventMask3 & mask.EventMask3) != 0);
    }

    /// <summary>
    ///     Checks if a value is set in the specified mask
    /// </summary>
    /// <param name="mask">value to check</param>
    /// <param name="maskNo">which long to check</param>
    /// <returns>True if the value is set</returns>
    public bool HasFlag(long mask, int maskNo)
    {
        // Check for mask number
        if (maskNo < 1 || maskNo > 3)
        {
            // A mask index outside 1 to 3 is treated as not set instead of raising an error.
            return false;
        }

        // Perform the AND    
        if (maskNo == 1) {
            return ((EventMask1 & mask) != 0);
        } else if (maskNo == 2) {
            return ((EventMask2 & mask) != 0);
        } 
        // Reached only for maskNo 3, since 1 and 2 returned above.
        return ((EventMask3 & mask) != 0);
    }

    /// <summary>
    ///     Set a flag in the object identified by a EventIdentity object
    /// </summary>
    /// <param name="mask">EventIdentity object to set respective value</param>
    /// <returns>A new EventIdentity object with the flag set, or the same object if mask is null</returns>
    public EventIdentity SetFlag(EventIdentity? mask)
    {
        // Check for null
        if (mask == null)
        {
            // Returns this same instance, not a copy, so the caller may share it.
            return this;
        }
        // Does not change this instance; the result is a new object with the bits ORed in.
        return new EventIdentity(this.EventMask1 | mask.EventMask1, this.EventMask2 | mask.EventMask2, this.EventMask3 | mask.EventMask3);
    }

    /// <summary>
    ///     Set a flag in the selected mask
    /// </summary>
    /// <param name="mask">value to set</param>
    /// <param name="maskNo">Which long to set</param>
    /// <returns></returns>
    public EventIdentity SetFlag(long mask, int maskNo)
    {
        // Check for mask number
        if (maskNo < 1 || maskNo > 3)
        {
            // An invalid mask index returns this unchanged instance.
            return this;
        }

        // Perform the OR    
        if (maskNo == 1) {
            return new EventIdentity(this.EventMask1 | mask, this.EventMask2, this.EventMask3);
        } 
        if (maskNo == 2) {
            return new EventIdentity(this.EventMask1, this.EventMask2 | mask, this.EventMask3);
        } 
        // Reached only for maskNo 3.
        return new EventIdentity(this.EventMask1, this.EventMask2, this.EventMask3 | mask);
    }

    /// <summary>
    ///     Clear a flag in the object identified by a EventIdentity object
    /// </summary>
    /// <param name="mask">EventIdentity object to clear respective value</param>
    /// <returns>A new EventIdentity object with the flag cleared, or the same object if mask is null</returns>
    public EventIdentity ClearFlag(EventIdentity? mask)
    {
        // Check for null
        if (mask == null)
        {
            // A null mask returns the same instance unchanged.
            return this;
        }
        // AND with the complement clears only the bits set in the argument; for example 0b1110
        // with mask 0b0110 leaves 0b1000.
        return new EventIdentity(this.EventMask1 & ~mask.EventMask1, this.EventMask2 & ~mask.EventMask2, this.EventMask3 & ~mask.EventMask3);
    }

    /// <summary>
    ///     Clear a flag in the selected maks
    /// </summary>
    /// <param name="mask">value to clear</param>
    /// <param name="maskNo">Which long to clear</param>
    /// <returns></returns>
    public EventIdentity ClearFlag(long mask, int maskNo)
    {
        // Check for mask number
        if (maskNo < 1 || maskNo > 3)
        {
            // An invalid mask index returns this unchanged instance.
            return this;
        }

        // Perform the clear    
        if (maskNo == 1) {
            return new EventIdentity(this.EventMask1 & ~mask, this.EventMask2, this.EventMask3);
        } 
        if (maskNo == 2) {
            return new EventIdentity(this.EventMask1, this.EventMask2 & ~mask, this.EventMask3);
        } 
        // Reached only for maskNo 3; the other two masks are copied unchanged.
        return new EventIdentity(this.EventMask1, this.EventMask2, this.EventMask3 & ~mask);
    }
}
