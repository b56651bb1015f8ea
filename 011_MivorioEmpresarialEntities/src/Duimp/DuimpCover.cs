/*
 * Declares three classes: DuimpCover, which nests Carga and Documentos; a Code/Field/Message
 * triple; and a Numero/ChaveAcesso pair. The triple and the pair are reused as the Errors entries
 * and the Duimp key of the RespostaApi types.
 */
namespace Mivorio.Empresarial.Entities.Duimp
{
    public class DuimpCover
    {
        public CargaCover Carga { get; set; }
        public DocumentosCover Documentos { get; set; }
    }

    public class DuimpApiMessageCover
    {
        public string Code { get; set; }
        public string Field { get; set; }
        public string Message { get; set; }
    }

    public class DuimpChaveCover
    {        
        public string Numero { get; set; }
        public string ChaveAcesso { get; set; }       
    }
}
