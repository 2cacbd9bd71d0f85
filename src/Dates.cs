/*
 * Holds three DateTime stamps; unset fields default to DateTime.MinValue.
 */
using System;

public struct Dates
{
    public DateTime dateOfEmployment;

    public DateTime dateOfReceiptOfSalary;

    public DateTime dateOfReceiptOfAvailableTraining;
}
