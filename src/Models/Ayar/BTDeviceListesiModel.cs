/*
 * Pairs a display name with a Guid value; no logic.
 */
using System;

namespace Wellevel.Models.Ayar
{
    public class BTDeviceListesiModel
    {
        public string Name { get; set; }
        public Guid UUID { get; set; }
    }
}
