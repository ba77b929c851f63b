using System;
using UnityEngine;

namespace Fenratro.Features.Wearing
{
    public class AvatarComponent
    {
        public AvatarComponent(GameObject model)
        {
        }
        public void Apply(string exteriorId, string characterId)
        { throw new NotImplementedException(); }
    }
}
