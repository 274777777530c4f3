/*
 * Holds a calendar date and time of day as seven separate integer parts and serializes them to and
 * from a message stream. readFromStream and writeToStream walk the parts in the same fixed order,
 * so a value written by one side is rebuilt part for part by the other. No part is checked against
 * calendar ranges, so a month of 13 is stored and sent as given.
 */
using System;

namespace TormeTo.Protocol.APlayLevel
{
    public class APDateTime
    {
        private byte day_;
        public byte day
        {
            get { return day_; }
            set { day_ = value; }
        }

        private byte month_;
        public byte month
        {
            get { return month_; }
            set { month_ = value; }
        }

        private UInt16 year_;
        public UInt16 year
        {
            get { return year_; }
            set { year_ = value; }
        }

        private byte hours_;
        public byte hours
        {
            get { return hours_; }
            set { hours_ = value; }
        }

        private byte minutes_;
        public byte minutes
        {
            get { return minutes_; }
            set { minutes_ = value; }
        }

        private byte seconds_;
        public byte seconds
        {
            get { return seconds_; }
            set { seconds_ = value; }
        }

        private UInt16 miliseconds_;
        public UInt16 miliseconds
        {
            get { return miliseconds_; }
            set { miliseconds_ = value; }
        }

        /// <summary>
        /// Leaves every part at zero, so an unset value reads as day 0 of month 0 in year 0, which
        /// is not a real calendar date. Receivers create it this way and then fill it through
        /// readFromStream.
        /// </summary>
        public APDateTime()
        {
            day_ = 0;
            month_ = 0;
            year_ = 0;
            hours_ = 0;
            minutes_ = 0;
            seconds_ = 0;
            miliseconds_ = 0;
        }

        public APDateTime(byte day__, byte month__, UInt16 year__, byte hours__, byte minutes__, byte seconds__, UInt16 miliseconds__)
        {
            day_ = day__;
            month_ = month__;
            year_ = year__;
            hours_ = hours__;
            minutes_ = minutes__;
            seconds_ = seconds__;
            miliseconds_ = miliseconds__;
        }

        /// <summary>
        /// Overwrites all seven parts from the reader. The sequence must stay identical to
        /// writeToStream, because the stream carries no field tags and a swapped pair would shift
        /// every later value.
        /// </summary>
        public virtual void readFromStream(MessageReader reader_)
        {
            day_ = reader_.read_uint8();
            month_ = reader_.read_uint8();
            year_ = reader_.read_uint16();
            hours_ = reader_.read_uint8();
            minutes_ = reader_.read_uint8();
            seconds_ = reader_.read_uint8();
            miliseconds_ = reader_.read_uint16();
        }

        public virtual void writeToStream(MessageWriter writer_)
        {
            writer_.write_uint8(day_);
            writer_.write_uint8(month_);
            writer_.write_uint16(year_);
            writer_.write_uint8(hours_);
            writer_.write_uint8(minutes_);
            writer_.write_uint8(seconds_);
            writer_.write_uint16(miliseconds_);
        }
    }
}
