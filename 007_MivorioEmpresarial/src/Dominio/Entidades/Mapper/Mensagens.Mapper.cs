/*
 * Registers Mensagens with EntidadeBaseMapper, no extras.
 */
namespace Mivorio.Empresarial.Dominio.Entidades.Mapper
{
    public class MensagensMapper : EntidadeBaseMapper<Mensagens>
    {
        #region CONSTRUTOR
        public MensagensMapper() { }
        #endregion
    }
}
