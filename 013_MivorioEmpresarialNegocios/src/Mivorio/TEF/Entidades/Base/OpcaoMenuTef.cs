namespace Mivorio.TEF.Entidades.Base
{
    /// <summary>
    /// One entry of a menu the card-transaction server sends ("indice:descricao").
    /// </summary>
    public class OpcaoMenuTef
    {
        public string IndiceOpcao { get; set; }
        public string DescricaoOpcao { get; set; }
    }
}
