namespace ralroRel
{
}
