<?xml version="1.0" encoding="utf-8"?>
<LD>
  <leftPowerRail localId="1" height="80"><position x="20" y="20"/><connectionPointOut formalParameter="none"/></leftPowerRail>
  <contact localId="2" negated="true"><position x="80" y="40"/><connectionPointIn><connection refLocalId="1"/></connectionPointIn><variable>Start</variable></contact>
  <contact localId="5"><position x="150" y="40"/><connectionPointIn><connection refLocalId="2"/></connectionPointIn><variable>Stop</variable></contact>
  <coil localId="3"><position x="220" y="40"/><connectionPointIn><connection refLocalId="5"/></connectionPointIn><variable>Lamp</variable></coil>
  <rightPowerRail localId="4" height="80"><position x="320" y="20"/><connectionPointIn><connection refLocalId="3"/></connectionPointIn></rightPowerRail>
</LD>
