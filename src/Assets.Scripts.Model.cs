namespace Assets.Scripts.Model { }
